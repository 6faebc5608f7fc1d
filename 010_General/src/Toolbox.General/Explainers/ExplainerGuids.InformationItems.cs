/*
 * Keys for information item processors and editors, added to the shared ExplainerGuids class. Each
 * value is a readable prefix followed by a GUID-formatted suffix. Several item kinds pair a
 * processor key with an editor key, while others have only a processor. Because these are const
 * strings, their values are copied into calling assemblies at compile time, so a change takes
 * effect only after every user is rebuilt.
 */
namespace Toolbox.General.Explainers
{
    public static partial class ExplainerGuids
    {
        /// <summary>
        /// Mechanistic similarity and chemical profile items each pair an InfoItemEdit- editor key
        /// with a processor key.
        /// </summary>
        public const string MechanisticSimilarityInfoEditor = "InfoItemEdit-MechanisticSimilarity-ED636EF5-12A2-4454-A8E9-E959B5867206";
        public const string MechanisticSimilarityProcessor = "MechanisticSimilarityProcessor-8B812584-2877-434E-9299-5EB370F84E8A";

        public const string ChemicalProfileInfoEditor = "InfoItemEdit-ChemicalProfile-348B2CF5-66F7-46C5-8FC2-485C491B0003";
        public const string ChemicalProfileProcessor = "ChemicalProfileProcessor-24D62323-D341-4991-B83D-AC0AE0241E00";
        
        /// <summary>
        /// StructuralSimilarityInfoEditor does not start with InfoItemEdit- as the other editor
        /// keys here do, so editor keys must be compared whole, not by prefix.
        /// </summary>
        public const string StructuralSimilarityItemProcessor = "StructuralSimilarityItemProcessor-6AB6CFDF-A800-4918-8478-76268623A22B";
        public const string StructuralSimilarityInfoEditor = "StructuralSimilarity-StructuralSimilarity-147223F8-D423-42F2-8E08-D23EC133DB30";

        /// <summary>
        /// Alert performance has a processor key but no editor key.
        /// </summary>
        public const string AlertPerformanceItemProcessor = "AlertPerformanceProcessor-E1C78E71-67C7-4C7E-A96D-EE67452FE743";

        /// <summary>
        /// Endpoint data variation and parameter variation each have a processor key and an
        /// InfoItemEdit- editor key.
        /// </summary>
        public const string EndpointDataVariationItemProcessor = "EndpointDataVariationProcessor-5990441B-25A9-472A-9764-AC46084E1604";
        public const string EndpointDataVariationInfoEditor = "InfoItemEdit-EndpointDataVariation-F70BABF3-2CC5-4639-950D-F8C811F599FE";

        public const string ParameterVariationItemProcessor = "ParameterVariationProcessor-1F8B8041-6947-4C67-8D8E-F52C878058F9";
        public const string ParameterVariationInfoEditor = "InfoItemEdit-ParameterVariation-66E60852-836D-406C-AAC7-962E58AB3244";

        /// <summary>
        /// Target information, purity, category members and calculator or parameter value items
        /// have processor keys only.
        /// </summary>
        public const string TargetInformationProcessor = "TargetInformationProcessor-1492FDA4-0140-4EFE-94DF-99ADF7BA5522";

        public const string TargetPurityProcessor = "TargetPurityProcessor-FAF027A1-6C6F-41CE-AB92-7B1AF42D96EF";
        public const string CategoryPurityProcessor = "CategoryPurityProcessor-B243C722-A7F1-4F44-A965-8B7499184881";
        public const string CategoryMembersProcessor = "CategoryMembersProcessor-F55F4930-48F7-4586-ACF1-FB04FC2DEFD4";
        public const string CalculatorsValuesProcessor = "CalculatorsValuesProcessor-65A9B006-CAC9-4882-B0A1-5B0B782B9C40";
        public const string ParametersValuesProcessor = "ParametersValuesProcessor-C0F20700-D179-4386-ACDE-5EB14DB2B452";

        /// <summary>
        /// User text and user image items each pair a processor key with an editor key.
        /// </summary>
        public const string UserTextProcessor = "UserTextProcessor-0CC0E26A-376B-487D-8F27-749F185DDE55";
        public const string UserTextEditor = "InfoItemEdit-UserText-1192B25B-1D8C-4F3F-840C-8C1970C0F64F";

        public const string UserImageProcessor = "UserImageProcessor-5B0C494A-6A98-4A72-BD0C-1C8F154F25C1";
        public const string UserImageEditor = "InfoItemEdit-UserImage-9CED599B-2801-477D-ACA8-9A412FD783DD";

        /// <summary>
        /// The OASIS and common product items have a processor key only.
        /// </summary>
        public const string OasisInfoItemProcessor = "OasisInfoItemProcessor-B1E49B25-61BC-4FE6-85D1-92CD5151D83D";

        public const string CommonProductProcessor = "CommonProductProcessor-55FF66FF-5CAC-4CE7-9B9D-005AC58DBF20";
    }
}
