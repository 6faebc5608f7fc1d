namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// The views (diagrams, tables) of a gap filling. One member per view; the other names the
    /// controls use for a view stand for the same member (the panels line up with
    /// Toolbox.Infrastructure.Generic.GapFillingViewType).
    /// </summary>
    public enum EnGfStateViewTypes
    {
        /// <summary>The descriptors of the model (active and possible).</summary>
        Descriptors,
        /// <summary>The endpoint against the descriptor, with the prediction of the target.</summary>
        Prediction,
        /// <summary>The adequacy of the endpoint: the data of the analogues.</summary>
        Adequacy,
        /// <summary>The cumulative frequency of the endpoint values.</summary>
        CumulFreq,
        /// <summary>The statistics of the model (a table).</summary>
        Statistics,
        /// <summary>The residuals of the model.</summary>
        Residuals,
        /// <summary>One descriptor against another.</summary>
        Intercorrelation,
        /// <summary>The data of a free list of chemicals.</summary>
        FreeList,
        /// <summary>A text view.</summary>
        Text,
        /// <summary>Two views compared side by side.</summary>
        ComparingDiagram,

        DescriptorView = Descriptors,
        SpiderPlotDiagramm = Descriptors,

        PredictionView = Prediction,
        Parameter = Prediction,
        HistogrammOverView = Prediction,
        Line = Prediction,
        CumulativeBinning = Prediction,

        Endpoint = Adequacy,
        EndpointView = Adequacy,
        EndpointDetails = Adequacy,
        Combination = Adequacy,

        CumulativeFrequency = CumulFreq,
        CumulativeFreqView = CumulFreq,
        MedoidIllustration = CumulFreq,

        StatisticsView = Statistics,
        Table = Statistics,

        ResidualsView = Residuals,
        BarChart = Residuals,
        MemoryPruning = Residuals,

        IntercorrelationView = Intercorrelation,
        SingleDescriptorVsDataInterception = Intercorrelation,
        Correlation = Intercorrelation,
        Parameters = Intercorrelation,
        DimensionalityReduction = Intercorrelation,
        Cumulative = Intercorrelation,

        Display = FreeList,

        ExternalConfirmation = Text
    }
}
