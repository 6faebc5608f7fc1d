using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.QA
{
    /// <summary>
    /// How well the CAS number and the structure (SMILES) of a chemical are known to belong together.
    /// </summary>
    public enum RelationQuality
    {
        None,
        Low,
        Moderate,
        High
    }

    public static class RelationQualityExtensions
    {
        /// <summary>
        /// The relation as the server API (<see cref="IToolboxServer"/>) gives it.
        /// </summary>
        public static CasSmiRelation ToApiRelation(this RelationQuality relation)
        {
            switch (relation)
            {
                case RelationQuality.Low:
                    return CasSmiRelation.Low;
                case RelationQuality.Moderate:
                    return CasSmiRelation.Moderate;
                case RelationQuality.High:
                    return CasSmiRelation.High;
                default:
                    return CasSmiRelation.None;
            }
        }
    }
}
