namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components
{
    /// <summary>
    /// What a section item of a report layout stands for, where the wizard treats it in its own way.
    /// </summary>
    public enum ReportLayoutSectionItemType
    {
        Undefined,
        Ccrf_Options_CategoryMembersLimit,
        Ccrf_ConsistencyCheck_StructuralSimilarity_Profilers,
        Ccrf_ConsistencyCheck_MechanisticSimilarity_ProfilersAndSimulators,
        Ccrf_ConsistencyCheck_PhysicochemicalSimilarity_Calculators,
        Ccrf_ConsistencyCheck_PhysicochemicalSimilarity_ExperData,
        Ccrf_ConsistencyCheck_SupportingEndpoints_List,
        Ccrf_ConsistencyCheck_TargetEndpoint
    }
}
