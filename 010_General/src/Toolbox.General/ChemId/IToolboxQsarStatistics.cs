namespace Toolbox.General.ChemId
{
    /// <summary>
    /// Every statistic is nullable, so consumers must handle a missing value for each one.
    /// </summary>
    public interface IToolboxQsarStatistics
    {
        double? R2 { get;  }
        double? R2adj { get;  }
        double? LOF { get; }   // lack of fit
        double? AIC { get; }   // fit standard error
        double? FIT { get; }
        int? Count { get; }
        double? Fisher { get; }
        double? Q2 { get; }
        double? ConfLevel { get; }
        double? Fisher_tab { get; }   // proofabilit at 95 or 99 fisher at given degree of freedom
        double? SSR { get; } // Sum of reljative residuals
        double? S { get; }
    }
}
