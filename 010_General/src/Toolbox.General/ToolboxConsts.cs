/*
 * Gathers fixed names, keys and ids used across the Toolbox: identifier and metadata names, IUCLID
 * study-record keys, taxonomy ranks, workflow object GUIDs, and the relative paths of workflow
 * documentation files. The sixteen workflow GUIDs are each also listed in
 * InstallationWorkflowsObjectGuids, the set callers test for membership, while TautoMetaboGuid is
 * kept apart from it. Static readonly fields are initialised in textual order, so that set must
 * stay below every GUID it lists, or it would pick up default empty GUIDs.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General
{
    /// <summary>Constants shared by the Toolbox.</summary>
    public static class ToolboxConsts
    {
        #region Chemical Identifier Fields

        /// <summary>Name of the integer id that holds the CAS number.</summary>
        public const string ChemIdCas = "CAS";

        /// <summary>Name of the integer id that holds the EC number.</summary>
        public const string ChemIdEc = "EC";

        /// <summary>The simulator that multiplies a chemical into its tautomers.</summary>
        public static readonly Guid TautoMetaboGuid = new Guid("5a1e7c2b-3f4d-4e8a-9b6c-0d2f1e3a4b5c");

        // Text metadata keys of the IUCLID endpoint study records
        public const string SourceHarmonizedTemplate = "Source harmonized template";
        /// <summary>
        /// Being const, these strings are copied into compiled callers in other assemblies, which
        /// keep the old text until they are rebuilt.
        /// </summary>
        public const string TypeOfInformationKey = "Type of information";
        public const string AdequacyOfStudyKey = "Adequacy of study";
        public const string ReliabilityKey = "Reliability";

        #endregion

        #region Metadata Fields

        /// <summary>Name of the metadata that holds the endpoint of a tree node.</summary>
        public const string TreeNodeCategoryEndpoint = "Endpoint";

        /// <summary>Name of the string metadata that holds the test species of a tree node.</summary>
        public const string SpeciesStringConstant = "Species";

        /// <summary>Taxonomy ranks, from the highest to the lowest.</summary>
        public static readonly IReadOnlyList<string> ToolboxTaxonomyRanks = new[]
        {
            "Kingdom", "Phylum", "Class", "Order", "Family", "Genus", "Species"
        };

        #endregion

        #region Workflow Fields

        /// <summary>
        /// The Ecotox workflow and its five standard variants (Pim, fish, algae population, algae
        /// growth, invertebrates); all six are in the installation set.
        /// </summary>
        public static readonly Guid WorkflowEcotoxObjectGuid = new Guid("2ea8ee2f-ad57-4c12-843c-2d1acbaae4bd");
        public static readonly Guid StandardWorkflowEcotoxPimObjectGuid = new Guid("d323b712-169a-4542-a58d-7e5b263e8f86");
        public static readonly Guid StandardWorkflowEcotoxFishObjectGuid = new Guid("9301b0e0-877d-4e45-bad0-0ac8b77f0677");
        public static readonly Guid StandardWorkflowEcotoxAlgaePopulationGuidObjectGuid = new Guid("600a476a-0e35-48e1-a37e-e16779c2bacc");
        public static readonly Guid StandardWorkflowEcotoxAlgaeGrowthGuidObjectGuid = new Guid("98efdcdf-d718-45bf-8b8e-f554f8c46914");
        public static readonly Guid StandardWorkflowEcotoxInvertebratesGuidObjectGuid = new Guid("433caaed-d622-4cf3-997c-eed89c01a24a");

        /// <summary>
        /// Three AOT workflows (plain, _1n, _5n). A new workflow GUID must also be added to
        /// InstallationWorkflowsObjectGuids to count as installed.
        /// </summary>
        public static readonly Guid AotObjectGuid = new Guid("f7054c15-f332-4a27-98db-d20767848ab5");
        public static readonly Guid AotObjectGuid_1n = new Guid("edbb1d08-ba8b-4406-bb31-702fb71513b5");
        public static readonly Guid AotObjectGuid_5n = new Guid("18f1cda9-dbaf-419a-ad27-73004ac50768");

        /// <summary>
        /// Three workflows (Ec3FromLlna, CombinedEndpoint, SsGpmt), each with a standard
        /// counterpart below; all six are in the installation set.
        /// </summary>
        public static readonly Guid WorkflowEc3FromLlnaObjectGuid = new Guid("f7977f21-19cf-4cf3-9d3c-643908d99ba4");
        public static readonly Guid WorkflowCombinedEndpointObjectGuid = new Guid("0bd04a4b-30c7-4c52-92ab-40bc87bac1a4");
        public static readonly Guid WorkflowSsGpmtObjectGuid = new Guid("ae94f781-5800-4fa9-8317-2886665568e1");
        /// <summary>
        /// Standard counterparts of the three workflows above, in the same order.
        /// </summary>
        public static readonly Guid StandardWorkflowEc3FromLlnaObjectGuid = new Guid("8ba17f84-0b97-4a63-9c1a-ccae0896088e");
        public static readonly Guid StandardWorkflowCombinedEndpointObjectGuid = new Guid("b61b37eb-563d-456f-940b-f18551fd09bd");
        public static readonly Guid StandardWorkflowSsGpmtObjectGuid = new Guid("c101d1cb-dcdd-4e43-969a-48f3b651a0ad");

        /// <summary>
        /// The single DASS workflow, also listed in the installation set.
        /// </summary>
        public static readonly Guid WorkflowDassObjectGuid = new Guid("dc185fdf-86e4-4575-8233-6a056ae4fcbb");

        /// <summary>The workflows installed with the Toolbox.</summary>
        public static readonly ISet<Guid> InstallationWorkflowsObjectGuids = new HashSet<Guid>
        {
            WorkflowEcotoxObjectGuid, StandardWorkflowEcotoxPimObjectGuid, StandardWorkflowEcotoxFishObjectGuid,
            StandardWorkflowEcotoxAlgaePopulationGuidObjectGuid, StandardWorkflowEcotoxAlgaeGrowthGuidObjectGuid,
            StandardWorkflowEcotoxInvertebratesGuidObjectGuid,
            AotObjectGuid, AotObjectGuid_1n, AotObjectGuid_5n,
            WorkflowEc3FromLlnaObjectGuid, WorkflowCombinedEndpointObjectGuid, WorkflowSsGpmtObjectGuid,
            StandardWorkflowEc3FromLlnaObjectGuid, StandardWorkflowCombinedEndpointObjectGuid, StandardWorkflowSsGpmtObjectGuid,
            WorkflowDassObjectGuid
        };

        #endregion

        #region Documentation Fields

        /// <summary>
        /// Relative, forward-slash paths, one per workflow family above: Ecotox, Ss, Dass and Aot.
        /// </summary>
        public const string EcotoxDocumentationFilePath = "Documentation/Ecotox workflow.pdf";
        public const string SsDocumentationFilePath = "Documentation/Skin sensitisation workflow.pdf";
        public const string DassDocumentationFilePath = "Documentation/DASS workflow.pdf";
        public const string AotDocumentationFilePath = "Documentation/Acute oral toxicity workflow.pdf";

        #endregion
    }
}
