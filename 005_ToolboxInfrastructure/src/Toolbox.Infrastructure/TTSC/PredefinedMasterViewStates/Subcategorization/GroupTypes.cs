/*
 * Three group kinds with explicit values 0, 1 and 2.
 */
namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization
{
    public enum GroupTypes
    {
        Primary= 0, 
        Secondary = 1 ,
        Unclassified =2
    }
}
