using System;
using MathNet.Numerics.Distributions;

namespace RENDALOR.Math.Statistics
{
    /// <summary>Statistical distributions and model statistics.</summary>
    public static class Statistic
    {
        /// <summary>Checks that a confidence level is a fraction strictly between 0 and 1.</summary>
        /// <exception cref="ArgumentOutOfRangeException">The confidence level is not between 0 and 1.</exception>
        public static void CheckValidConfLevel(double confLevel)
        {
            if (!(confLevel > 0.0 && confLevel < 1.0))
            {
                throw new ArgumentOutOfRangeException(nameof(confLevel), confLevel, "Confidence level must be a fraction between 0 and 1.");
            }
        }

        /// <summary>Two-tailed critical value of Student's t distribution for a confidence level.</summary>
        public static double CriticalValueTwoTail_T(double confLevel, int degreesOfFreedom)
        {
            return CumulativeDistribution_T_Inverse((1.0 + confLevel) / 2.0, degreesOfFreedom);
        }

        /// <summary>Inverse of the cumulative distribution function of Student's t distribution.</summary>
        public static double CumulativeDistribution_T_Inverse(double probability, int degreesOfFreedom)
        {
            return StudentT.InvCDF(0.0, 1.0, degreesOfFreedom, probability);
        }

        /// <summary>Cumulative distribution function of the standard normal distribution.</summary>
        public static double CumulativeDistribution_NormalDistribution(double x)
        {
            return Normal.CDF(0.0, 1.0, x);
        }

        /// <summary>Degrees of freedom of a model with <paramref name="paramsCount" /> parameters fitted to <paramref name="dataCount" /> data.</summary>
        public static int DegreesOfFreedom(int dataCount, int paramsCount)
        {
            return dataCount - paramsCount;
        }

        /// <summary>Computes the statistics of a parametric model from its train data responses and predictions.</summary>
        /// <param name="response">The response train data.</param>
        /// <param name="prediction">The predicted responses.</param>
        /// <param name="hasFreeCoeff">Whether the model has a free term.</param>
        /// <param name="paramsCount">The number of fitted model parameters.</param>
        /// <param name="predictorsCount">The number of predictors.</param>
        /// <param name="errorsMatrix">The errors matrix, inverse of the Fisher matrix.</param>
        public static ParametricModelStatistics GetParametricModelStatistics(double?[] response, double?[] prediction,
            bool hasFreeCoeff, int paramsCount, int predictorsCount, double?[,] errorsMatrix)
        {
            var statistics = new ParametricModelStatistics();
            int degreesOfFreedom = DegreesOfFreedom(response.Length, paramsCount);
            double? sse = 0.0;
            for (int i = 0; i < response.Length; i++)
            {
                double? residual = response[i] - prediction[i];
                sse += residual * residual;
            }
            if (sse.HasValue && degreesOfFreedom > 0)
            {
                statistics.errorDispersion = System.Math.Sqrt(sse.Value / degreesOfFreedom);
            }
            return statistics;
        }
    }
}
