/*
 * Fits y = 4, 6, 0, 2 at x = 0, 0, 1, 1 on the basis 1 and cos(pi x), whose orthogonal columns let
 * every estimate and interval be worked by hand. It then checks three further cases: a dependent
 * third basis function is zeroed and kept out of the intervals, and the fit stands without the
 * dependency check. It also checks the messages for absent or too few data, and that Build raises
 * on dependency when asked.
 */
using System;
using RENDALOR.Math.Model;
using RENDALOR.Math.Regression.Linear;
using RENDALOR.Math.Regression.SimpleLinear;
using Xunit;

namespace Toolbox.Tests.Math
{
    /// <summary>LinearRegression on basis functions (RENDALOR.Math.Regression.Linear) and the checks of MathModel (RENDALOR.Math.Model).</summary>
    public class LinearRegressionTests
    {
        // Student t, two-tailed 95%, 2 degrees of freedom: closed form t = (2q - 1) / sqrt(2q(1 - q)) at q = 0.975
        private static readonly double T95Df2 = 0.95 / System.Math.Sqrt(2 * 0.975 * 0.025);

        // x = 0, 0, 1, 1 with basis 1 and cos(pi x) (= 1, 1, -1, -1): orthogonal columns, so F = 4 I and A = I / 4.
        // y = 4, 6, 0, 2 gives b0 = 3, b1 = 2, residuals -1, 1, -1, 1, s = sqrt(4 / (4 - 2)) = sqrt(2).
        private static readonly double[] Y = { 4, 6, 0, 2 };
        /// <summary>
        /// One predictor row with a column for each of the four points; a basis function gets a
        /// point's values, so x[0] is its x.
        /// </summary>
        private static readonly double[,] X = { { 0, 0, 1, 1 } };
        private static readonly LinearRegressionModelParameterFunction One = x => 1.0;
        private static readonly LinearRegressionModelParameterFunction Cos = x => System.Math.Cos(System.Math.PI * x[0]);

        /// <summary>
        /// Each call makes a new regression on the shared data, so no test sees another's fit.
        /// </summary>
        private static LinearRegression Fit(params LinearRegressionModelParameterFunction[] funcs)
        {
            var regression = new LinearRegression();
            regression.Reset(Y, X, funcs);
            return regression;
        }

        [Fact]
        public void FitsBasisFunctionsWithIntervals()
        {
            var regression = Fit(One, Cos);

            // A_ii = 1/4 for both parameters, so the half-width is t sqrt(2) / 2, about 4.303 ×
            // 0.707 = 3.04.
            double half = T95Df2 * System.Math.Sqrt(2) * 0.5;       // t s sqrt(A_ii)
            regression.GetModelParamEstimate(0, 0.95, out double min0, out double max0);
            regression.GetModelParamEstimate(1, 0.95, out double min1, out double max1);
            Assert.Equal(3, regression.ModelParamValue(0), 10);
            Assert.Equal(2, regression.ModelParamValue(1), 10);
            Assert.Equal(3 - half, min0, 10);
            Assert.Equal(2 + half, max1, 10);
            // First point: 3 + 2 cos(0) = 5 against the observed 4, a residual of -1.
            Assert.Equal(5, regression.ResponsePredicted(0), 10);

            // At x = 0.5 the basis is (1, 0): prediction b0, prediction interval t s sqrt(1 + 1/4), mean interval t s sqrt(1/4)
            regression.GetPredictionEstimate(new[] { 0.5 }, 0.95, out double y0, out double pMin, out double pMax, out double mMin, out double mMax);
            Assert.Equal(3, y0, 10);
            // The variance is s^2 (1 + 1/4) = 2.5, so the upper prediction bound is about 3 +
            // 4.303 × 1.581 = 9.80.
            Assert.Equal(3 + T95Df2 * System.Math.Sqrt(2 * 1.25), pMax, 10);
            Assert.Equal(3 - half, mMin, 10);
        }

        [Fact]
        public void DependentBasisIsDroppedFromFitAndIntervals()
        {
            var reference = Fit(One, Cos);
            // 2 cos(pi x) is twice the second column, which makes the normal matrix singular.
            var regression = Fit(One, Cos, x => 2 * Cos(x));   // last parameter depends on the second

            Assert.Equal(0, regression.ModelParamValue(2));
            Assert.True(regression.ModelParamHasLinearDependency(2));
            Assert.Equal(2, regression.ModelParamValue(1), 10);
            regression.GetPredictionEstimate(new[] { 0.25 }, 0.95, out double y0, out double min, out double max);
            reference.GetPredictionEstimate(new[] { 0.25 }, 0.95, out double yRef, out double minRef, out double maxRef);
            // The intervals match the two-function fit only if the dropped parameter is left out
            // of n - p, which keeps 2 degrees of freedom.
            Assert.Equal(yRef, y0, 10);
            Assert.Equal(minRef, min, 10);
            Assert.Equal(maxRef, max, 10);
        }

        [Fact]
        public void FitsWithoutLinearDependencyCheck()
        {
            // With orthogonal, independent columns, leaving out the check changes nothing, so the
            // estimates are those of the checked fit.
            var regression = new LinearRegression { CheckForLinearDependency = false };
            regression.Reset(Y, X, new[] { One, Cos });

            Assert.Equal(2, regression.ModelParamValue(1), 10);
            regression.GetPredictionEstimate(new[] { 0.5 }, 0.95, out double y0, out double min, out double max);
            // The three-output overload gives the prediction interval rather than the mean one: 3
            // - t sqrt(2 × 1.25), about -3.80.
            Assert.Equal(3 - T95Df2 * System.Math.Sqrt(2 * 1.25), min, 10);
        }

        [Fact]
        public void RejectsMissingOrTooFewTrainData()
        {
            var noData = new SimpleLinearRegression();
            Assert.Equal("Missing or null train data.",
                Assert.Throws<SimpleLinearRegressionException>(() => noData.Reset(Y, null)).Message);
            Assert.Equal("Missing model param functions.",
                Assert.Throws<LinearRegressionException>(() => new LinearRegression().Reset(Y, X, null)).Message);

            // Reset here sets sizes only, so it does not report the missing data; the first value
            // asked for does, as a MathModelException.
            noData.Reset(3, 1);                                // response and predictors left null
            Assert.Equal("Missing or null train data.",
                Assert.Throws<MathModelException>(() => noData.ModelParamValue(0)).Message);

            var tooFew = new SimpleLinearRegression();
            // Two points against an intercept and a slope leave n - p = 0 degrees of freedom for
            // s.
            tooFew.Reset(new[] { 1.0, 2.0 }, new double[,] { { 0, 1 } });
            Assert.Equal("Train data count (2) is less than or equal to the model parameters count (2).",
                Assert.Throws<MathModelException>(() => tooFew.ModelParamValue(0)).Message);
        }

        [Fact]
        public void RaisesLinearDependencyWhenAsked()
        {
            var regression = new LinearRegression { RaiseLinearDependencyError = true };
            regression.Reset(Y, X, new[] { One, Cos, x => 2 * Cos(x) });

            // Reset accepts the dependent basis; the check runs, and raises, only in Build.
            Assert.Throws<LinearDependencyException>(() => regression.Build());
        }
    }
}
