/*
 * Two-value mode: BySubstance as 0 and BySmiles as 1.
 */
namespace Toolbox.General.Data
{
    public enum SubstanceMode
    {
        BySubstance     = 0x00,
        BySmiles        = 0x01
    }
}
