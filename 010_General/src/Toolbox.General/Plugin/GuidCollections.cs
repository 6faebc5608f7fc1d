/*
 * Holds the identifiers for plugins and extra actions: string constants for names and IDs, and
 * Guid values for the explain actions. The strings come in several forms: plain names, prefixed
 * names ending in a GUID, and GUIDs with or without braces. Code that matches them as text must
 * use each one exactly as written.
 */
using System;

namespace Toolbox.General.Plugin
{
    public static class PluginGuids
    {
        public const string InteractiveQsarUserInputName = "InteractiveQsarUserInput";

        /// <summary>
        /// The GUID at the end of this key equals ExtraActionDomainExplainGuid below, which ties
        /// the string key to the Guid value.
        /// </summary>
        public const string DomainExplainerToExtraAction = "EA_Domain_Explain_343D5E2C-1F4D-4BA9-B99C-AD4EE29E0709";
        /// <summary>
        /// The same pairing applies here: the ending equals ExtraActionResultExplainGuid.
        /// </summary>
        public const string ResultExplainerToExtraAction = "EA_Result_Explain_9B884799-FD14-4C57-9A78-18735928C512";
        public const string ExtraActionShowMessageExplainer = "ExtraActionShowMessageResultExplainer_1.0";

        //pluginIds
        public const string SimilarityOptionsPluginId = "{B56830E1-9A3C-46C9-9536-1CED3108A01D}";
        public const string OasisMetabolismOptionsPluginId = "{75F40FEE-C889-4AF6-86E5-8B605BAC4F12}";
        public const string CalculatorOptionsPluginId = "{9420514D-E82F-484A-813E-BAAAF5714B3B}";

        //Qsar Viewer domain
        public const string SimpleBoundariesId = "{8F4C59E6-B389-42DD-AB78-FEFE1DC93000}";
        public const string DomainViewerId = "{3DC82EC8-5309-4A1F-9A4D-5125ED82582E}";
           
        //epistatic plugins
        public const string EpiProfileExplainer = "{4F792E69-1913-48EE-B92E-A07471A98437}";
        public const string EpiReportEAExplainer = "EPI_Report_Explainer_{5F25428F-52BE-4D83-A65E-69C754EB9682}";

        //db plugin
        public const string OasisProfilerExplainer = "02DC5348-DA46-43F7-8F06-ABDEFB643A8F";
        /// <summary>
        /// Unlike the braced IDs, these are bare GUID strings. Guid parsing accepts both forms, but
        /// a plain string comparison treats "{X}" and "X" as different.
        /// </summary>
        public const string ShowMetaboliteTreePluginId = "7F2B8913-B3FE-4321-835D-36CBE81E4051";
        public const string SetTreeHierarchyPluginId = "{0E6EFF56-F180-43CC-B648-9FC4FA75F583}";

        public const string WorkflowExplainer = "082A1797-CC9C-4B62-B228-BF9CB55CCE8A";

        /// <summary>
        /// These are the Guid forms of the IDs at the end of the two extra-action keys above.
        /// Changing one without the other breaks the match between them.
        /// </summary>
        public static Guid ExtraActionDomainExplainGuid = new Guid("343D5E2C-1F4D-4BA9-B99C-AD4EE29E0709");
        public static Guid ExtraActionResultExplainGuid = new Guid("9B884799-FD14-4C57-9A78-18735928C512");

        /// <summary>
        /// Legacy epi explain explain EA support
        /// </summary>
        public static Guid EpiResultExplainExplainEA = new Guid("50BCAD7D-CCE3-4B47-91C3-F753A8046AEB");

        /// <summary>
        /// Guids for epinforamtion evaluation plugins
        /// </summary>
        public static Guid EpiReportEAGuid = new Guid("3B5E98E4-612D-487F-AB8B-66A7EF161FDD");
    }
}
