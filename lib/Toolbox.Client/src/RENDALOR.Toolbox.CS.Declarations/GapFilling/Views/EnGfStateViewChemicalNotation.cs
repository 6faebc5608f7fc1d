namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// What a data point of a view is to the chemicals of the list.
    /// </summary>
    public enum EnGfStateViewChemicalNotation
    {
        IsClosestToChemicalInList,
        IsFrontierOfChemicalInList,
        IsTrainingPredictionOfChemicalInList
    }
}
