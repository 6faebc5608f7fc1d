using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// The endpoint data put into bins: the bins are the labels of a custom family of the given family group.
    /// </summary>
    public class GfBinnedDataOptions : GfDataOptions
    {
        public GfBinnedDataOptions(GfDataSourceOptions endpoint, IUnitInfo unit, IFamilyGroup familyGroup, ICustomFamily binnedFamily)
            : base(unit)
        {
            Endpoint = endpoint;
            FamilyGroup = familyGroup;
            BinnedFamily = binnedFamily;
            AggregationType = endpoint?.AggregationType;
        }

        public GfDataSourceOptions Endpoint { get; }

        public IFamilyGroup FamilyGroup { get; }

        public ICustomFamily BinnedFamily { get; }
    }
}
