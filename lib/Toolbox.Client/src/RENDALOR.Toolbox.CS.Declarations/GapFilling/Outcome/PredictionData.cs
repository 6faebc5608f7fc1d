namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Outcome
{
    /// <summary>
    /// What a prediction was made with; undefined until the state predicts.
    /// </summary>
    public class PredictionData
    {
        public bool IsUndefined { get; set; } = true;
    }

    /// <summary>
    /// A prediction made with an equation: the original one or one fitted again.
    /// </summary>
    public class EquationModelPredictionData : PredictionData
    {
        public bool UseRecalcEquation { get; set; }
    }
}
