/*
 * Extension methods that map each prediction approach to display text, a short code, and flags
 * saying which data it needs. External and regression QSAR share the same text and code, and the
 * two mode-of-action approaches are the only mixture approaches. Unlisted values give an empty
 * string rather than throwing.
 */
namespace Toolbox.General.Predictions
{
    public static class PredictionApproachHelper
    {
        public static string ToText(this ToolboxPredictionApproach approach)
        {
            switch (approach)
            {
                case ToolboxPredictionApproach.ReadAcross:
                    return "Read-across";
                case ToolboxPredictionApproach.TrendAnalysis:
                    return "Trend analysis";
                case ToolboxPredictionApproach.ExternalQsar:
                case ToolboxPredictionApproach.RegressionQsar:
                    return "QSAR";
                case ToolboxPredictionApproach.IndependentMoa:
                    return "Independent Mode of Action";
                case ToolboxPredictionApproach.SimilarMoa:
                    return "Similar Mode of Action";
                // Any approach not listed above, including undefined enum values, gets an empty
                // string.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Abbreviations mirror ToText case by case; for example, IndependentMoa gives IMOA.
        /// </summary>
        public static string ToAbbreviation(this ToolboxPredictionApproach approach)
        {
            switch (approach)
            {
                case ToolboxPredictionApproach.ReadAcross:
                    return "R";
                case ToolboxPredictionApproach.TrendAnalysis:
                    return "T";
                case ToolboxPredictionApproach.ExternalQsar:
                case ToolboxPredictionApproach.RegressionQsar:
                    return "Q";
                case ToolboxPredictionApproach.IndependentMoa:
                    return "IMOA";
                case ToolboxPredictionApproach.SimilarMoa:
                    return "SMOA";
                default:
                    return "";
            }
        }

        public static bool LoadDbData(this ToolboxPredictionApproach approach)
        {
            // Returns true for every approach; the argument is never inspected.
            return true;
        }

        public static bool LoadQsarData(this ToolboxPredictionApproach approach)
        {
            // True only for ExternalQsar and RegressionQsar.
            return approach == ToolboxPredictionApproach.ExternalQsar || approach == ToolboxPredictionApproach.RegressionQsar;
        }

        public static bool LoadPredictions(this ToolboxPredictionApproach approach)
        {
            // Same set as IsMixtureApproach: IndependentMoa and SimilarMoa.
            return approach == ToolboxPredictionApproach.IndependentMoa || approach == ToolboxPredictionApproach.SimilarMoa;
        }

        public static bool IsMixtureApproach(this ToolboxPredictionApproach approach)
        {
            return approach == ToolboxPredictionApproach.IndependentMoa || approach == ToolboxPredictionApproach.SimilarMoa;
        }

        public static bool IsMixtureApproach(this ToolboxPredictionApproach? approach)
        {
            // A null approach compares unequal to both values, so it returns false.
            return approach == ToolboxPredictionApproach.IndependentMoa || approach == ToolboxPredictionApproach.SimilarMoa;
        }

        /// <summary>
        /// True for RegressionQsar, TrendAnalysis and SimilarMoa. ExternalQsar, ReadAcross and
        /// IndependentMoa give false, so the two QSAR kinds differ here even though they share text
        /// and code.
        /// </summary>
        public static bool IsContinuousApproachOnly(this ToolboxPredictionApproach approach)
        {
            switch (approach)
            {
                case ToolboxPredictionApproach.RegressionQsar:
                case ToolboxPredictionApproach.TrendAnalysis:
                case ToolboxPredictionApproach.SimilarMoa:
                    return true;
                default:
                    return false;
            }
        }
    }
}
