/*
 * Holds one delimiter constant for explainer code; as a const, its value is compiled into each
 * caller.
 */
namespace Toolbox.General.Explainers
{
    public static class ExplainerConsts
    {
        public const string CrazyDelimiter = "@ao.oa@";
    }
}
