using System;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.General.Data
{
    /// <summary>
    /// Represents a Toolbox prediction value.<br/>
    /// This type is used for data with meta information from Toolbox predictions and/or predicted data.
    /// This includes data which contains private data, domain status and domain id.
    /// </summary>
    [Serializable]
    public class ToolboxPredictionData : ToolboxData, IToolboxPredictionData
    {
        #region Fields

        private bool _containsPrivateData;
        private TbDomainStatus _domainResult;
        private TbObjectId _domainId;
        [global::System.Runtime.Serialization.OptionalField(VersionAdded = 2)]
        private bool? _isDataValid;
        private readonly int _id;
        private readonly TestMaterialEquality _testMaterial;

        #endregion

        #region Constructors

        public ToolboxPredictionData(IToolboxPredictionData other)
            : this(other, other.Id, other.DomainId, other.DomainResult, other.ContainsPrivateData, other.TestMaterialSubstance)
        {
        }

        public ToolboxPredictionData(IData data, int dataId, TbObjectId domainId, TbDomainStatus domainResult, bool containsPrivateData, TestMaterialEquality testMaterial)
            : base(data)
        {
            _containsPrivateData = containsPrivateData;
            _domainResult = domainResult;
            _domainId = domainId;
            _isDataValid = DataValueTools.IsValid(data);
            _id = dataId;
            _testMaterial = testMaterial;
        }

        #endregion

        #region IToolboxPredictionData Members

        public bool ContainsPrivateData
        {
            get { return _containsPrivateData; }
            set { _containsPrivateData = value; }
        }

        public int Id { get { return _id; } }

        public TestMaterialEquality TestMaterialSubstance { get { return _testMaterial; } }

        /// <summary>
        /// Can indicate a domain result when the data is predicted or at least used for predictions.
        /// </summary>
        public TbDomainStatus DomainResult { get { return _domainResult; } }

        /// <summary>
        /// For predicted data the toolbase id(s) of the used toolbases.
        /// </summary>
        public TbObjectId DomainId { get { return _domainId; } }

        #endregion
    }

    /// <summary>
    /// A Toolbox prediction value which also carries a molecular weight.
    /// </summary>
    [Serializable]
    public class ToolboxPredictionDataMw : ToolboxPredictionData, IDataWithMolWeight
    {
        public ToolboxPredictionDataMw(IToolboxPredictionData other, double? molWeight)
            : base(other)
        {
            MolWeight = molWeight;
        }

        public double? MolWeight { get; }

        public override object Clone()
        {
            return new ToolboxPredictionDataMw(this, MolWeight);
        }
    }
}
