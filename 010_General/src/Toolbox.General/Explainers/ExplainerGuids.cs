/*
 * Keys naming explainers for data points, calculator and QSAR results, web links, messages,
 * chemical lists, affiliations, similarity, domains, QMRF and mixture components. Each value is a
 * readable prefix followed by a GUID-formatted suffix, and as const strings they are compiled into
 * callers. Some keys share a suffix and differ only in prefix, while others share a prefix and
 * differ only in suffix. So a key is identified only by its full string.
 */
namespace Toolbox.General.Explainers
{
    public static partial class ExplainerGuids
    {
        /// <summary>
        /// Data point, data calculator result and QSAR prediction result keys, all starting with
        /// EXPLAIN-.
        /// </summary>
        public const string Datapoint = "EXPLAIN-DATAPOINT-D1FB4AE8-43F7-4412-957D-511C40FBE3A5";
        public const string DataCalculatorResult = "EXPLAIN-DATACALCULATOR-RESULT-BDD0BD5D-B149-4E85-88C2-AD9EE7D06F80";
        public const string QsarPredictionResult = "EXPLAIN-QSARPREDICTION-RESULT-E588475F-2211-40D9-8595-D397475D4FF2";

        /// <summary>
        /// The web link and message keys use casing that differs from the rest; string equality in
        /// .NET is case-sensitive by default, so the text must match exactly.
        /// </summary>
        public const string WebLinkExplainer = "EXPLAIN-WEB-Link-36829AB6-DFE0-4985-8BED-185A0F942683";

        public const string ShowMessageExplainer = "Message-Display-Explainer-F386AEC3-6939-4A2B-852D-90982270A3D7";

        /// <summary>
        /// ChemListView shares its GUID suffix with SubstanceType below; only the prefix tells them
        /// apart.
        /// </summary>
        public const string ChemListView = "EXPLAIN-ChemicalList-9FCB71B0-9361-425C-81AA-C45EF2BCCF5B";

        // This is same as TB4, it should not be changed, because of compatibility
        public const string SubstanceType = "EXPLAIN-SUBSTANCE-TYPE-9FCB71B0-9361-425C-81AA-C45EF2BCCF5B";

        /// <summary>
        /// All three affiliation keys share one GUID suffix and differ only in prefix.
        /// </summary>
        public const string DatabaseAffiliation = "EXPLAIN-DATABASE-AFFILIATION-AFE181CD-8BC8-4725-BCE9-A85D160A2AAF";
        public const string InventoryAffiliation = "EXPLAIN-INVENTORY-AFFILIATION-AFE181CD-8BC8-4725-BCE9-A85D160A2AAF";
        public const string DatabaseMetabolicAffiliation = "EXPLAIN-METABOLICDATABASE-AFFILIATION-AFE181CD-8BC8-4725-BCE9-A85D160A2AAF";

        public const string SimilarityProfile = "EXPLAIN-SIMILARITY-B8C64DAF-C03B-4166-9264-7BA6D90A5A3B";

        public const string QaCasSmilesRelation = "EXPLAIN-QACASSMILESRELATION-C67880FD-101E-4F76-9E06-10FDFC636E73";

        public const string FoundInExplainer = "EXPLAIN-FOUNDIN-CA5A2CFA-F7C6-4F8A-9C61-D34C832580D9";

        public const string CalculatorAsProfile = "EXPLAIN-CalculatorAsProfile-DD9FB37D-1A90-4686-99B2-081E30533DDA";
        public const string DataPointAsProfile = "EXPLAIN-DataPointAsProfile-B60D5549-5B8F-4CB3-9CFF-616FCF612E60";

        public const string SubstanceInfo = "EXPLAIN-SUBSTANCEINFO-C384AC14-C073-45F1-AD45-171CF652B263";

        public const string SimilarityCalculator = "EXPLAIN-SIMILARITYCALCULATOR-F2FAD7DE-8ACA-48E0-8123-35FB609F7FF6";

        /// <summary>
        /// These two domain keys share the EXPLAIN-DOMAIN- prefix and differ only in their GUID
        /// suffix.
        /// </summary>
        public const string QSARToolboxQueryDomain = "EXPLAIN-DOMAIN-E8C1EA79-7B94-4D51-A60D-32460E0F333F";
        public const string MessageDomainExplainer = "EXPLAIN-DOMAIN-0B630224-9146-43E8-B606-3B3ADEECAEDC";

        public const string QmrfExplainer = "EXPLAIN-QMRF-F19FA55E-4E34-4DD5-94F4-2DCD8E241109";

        public const string OASISDomain = "EXPLAIN-OASIS-DOMAIN-6CD6E8D6-1E70-458E-B907-EB3548E79FA5";

        public const string SelectMixtureComponet = "EXPLAIN-SelectMixComponetn-17D73815-06AC-4D12-8060-12C30B1D329C";
    }
}
