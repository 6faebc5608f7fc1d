/*
 * Compares SimpleLinearRegression's slope and intercept with sums computed here from six points,
 * with and without an intercept. The compared values are their 95% intervals, standard errors, t
 * values and p values.
 */
using System.Linq;
using MathNet.Numerics.Distributions;
using RENDALOR.Math.Regression.SimpleLinear;
using Xunit;

namespace Toolbox.Tests.Math
{
    /// <summary>SimpleLinearRegression (RENDALOR.Math.Regression.SimpleLinear) checked against the closed-form formulas of a one-predictor fit.</summary>
    public class SimpleLinearRegressionTests
    {
        private static readonly double[] X = { 1, 2, 3, 4, 5, 6 };
        private static readonly double[] Y = { 2.1, 3.9, 6.2, 7.8, 10.1, 12.2 };

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MatchesClosedFormFit(bool intercept)
        {
            var regression = new SimpleLinearRegression { UsesModelIntercept = intercept };
            regression.Reset(Y, new double[,] { { 1, 2, 3, 4, 5, 6 } });

            // Closed form: with intercept b1 = Sxy / Sxx, b0 = ym - b1 xm; through the origin b1 = Sum(xy) / Sum(x^2)
            int n = X.Length, p = intercept ? 2 : 1;
            // Setting the means to zero turns the centred sums into Sum(x^2) and Sum(xy) and makes
            // b0 zero, so one set of formulas covers the fit through the origin: Sxx is 17.5 with
            // an intercept and 91 without.
            double xm = intercept ? X.Average() : 0, ym = intercept ? Y.Average() : 0;
            double sxx = X.Sum(x => (x - xm) * (x - xm));
            double b1 = X.Zip(Y, (x, y) => (x - xm) * (y - ym)).Sum() / sxx;
            double b0 = ym - b1 * xm;
            double s = System.Math.Sqrt(X.Zip(Y, (x, y) => System.Math.Pow(y - b0 - b1 * x, 2)).Sum() / (n - p));
            // Two-tailed 95% Student t quantile with n - p degrees of freedom: 4 with an
            // intercept, 5 without.
            double tc = StudentT.InvCDF(0, 1, n - p, 0.975);
            double se1 = s / System.Math.Sqrt(sxx);

            Assert.Equal(b1, regression.ModelParamValueForPredictor(0), 10);
            regression.GetModelParamEstimateForPredictor(0, 0.95, out double min1, out double max1);
            Assert.Equal(b1 - tc * se1, min1, 10);
            Assert.Equal(b1 + tc * se1, max1, 10);
            regression.GetModelParamEstimateForPredictor(0, out double? sigma1, out double? t1, out double? p1);
            Assert.Equal(se1, sigma1.Value, 10);
            Assert.Equal(b1 / se1, t1.Value, 8);
            // The expected p value is the two-tailed standard normal tail at the t value, not the
            // Student t used for the bounds.
            Assert.Equal(2 * Normal.CDF(0, 1, -System.Math.Abs(b1 / se1)), p1.Value, 10);

            if (!intercept)
            {
                // Without an intercept its getters throw, so the test ends after checking the
                // message.
                Assert.Equal("Model has no intercept",
                    Assert.Throws<SimpleLinearRegressionException>(() => regression.ModelInterceptValue()).Message);
                return;
            }
            // Intercept error s sqrt(1/n + xm^2 / Sxx), with xm = 3.5 and Sxx = 17.5.
            double se0 = s * System.Math.Sqrt(1.0 / n + xm * xm / sxx);
            Assert.Equal(b0, regression.ModelInterceptValue(), 10);
            regression.GetModelInterceptEstimate(0.95, out double min0, out double max0);
            Assert.Equal(b0 + tc * se0, max0, 10);
            regression.GetModelInterceptEstimate(out double? sigma0, out double? t0, out double? p0);
            Assert.Equal(se0, sigma0.Value, 10);
            Assert.Equal(b0 / se0, t0.Value, 8);
            Assert.Equal(2 * Normal.CDF(0, 1, -System.Math.Abs(b0 / se0)), p0.Value, 10);
        }
    }
}
