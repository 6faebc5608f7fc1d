using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// A descriptor whose values are put into bins: the bins are the labels of a custom family of the given family group.
    /// </summary>
    public class GfBinnedDataSourceOptions : GfDataSourceOptions
    {
        public GfBinnedDataSourceOptions(GfDataSourceOptions descriptor, IFamilyGroup familyGroup, ICustomFamily binnedFamily)
            : base(descriptor)
        {
            FamilyGroup = familyGroup;
            BinnedFamily = binnedFamily;
        }

        public IFamilyGroup FamilyGroup { get; }

        public ICustomFamily BinnedFamily { get; }
    }
}
