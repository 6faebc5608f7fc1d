using System;
using RENDALOR.Math.Base;
using RENDALOR.Math.Regression.Linear;
using RENDALOR.Math.Statistics;
using RENDALOR.Math.Regression.SimpleLinear.Properties;

namespace RENDALOR.Math.Regression.SimpleLinear
{
    /// <summary>
    /// Simple Linear Regression.<br />
    /// Simple linear regression is used to estimate the relationship between two continuous variables: one dependent (response) and one independent (predictor).<br />
    /// The model with predictors is:<br />
    /// response_Value = modelParam_0 + modelParam_1 * predictor_1.
    /// </summary>
    public class SimpleLinearRegression : LinearRegression
    {
        #region Attributes

        /// <summary>
        /// Indicates whether model has intercept.
        /// </summary>
        protected bool _usesModelIntercept;

        #endregion

        #region Methods

        /// <summary>
        /// Creates an instance whose model has intercept.<br />
        /// Call <see cref="Reset(double[], double[,])"/> and <see cref="TrainModel" /> afterwards.
        /// </summary>
        public SimpleLinearRegression()
        {
            _usesModelIntercept = true;
        }

        /// <summary>
        ///  Initializes the model with Train Data.<br />
        ///  Call this method for initializing, before calling <see cref="TrainModel"/>.
        /// </summary>
        /// <param name="responseTrainData">Response Train Data. It is mandatory.</param>
        /// <param name="predictorsTrainData">Predictors Train Data.
        /// Each row is a train data point and each column is the train data for a predictor.</param>
        /// <exception cref="SimpleLinearRegressionException">Some argument has null value or is an empty collection.</exception>
        /// <exception cref="LinearRegressionException">Some value in <i>predictorsTrainData</i> is null or NaN or Infinity.</exception>
        public override void Reset(double[] responseTrainData, double[,] predictorsTrainData)
        {
            if(predictorsTrainData == null)
            {
                throw new SimpleLinearRegressionException(Resources.Exception_MissingOrNullTrainData);
            }
            int predictorsCount = predictorsTrainData.GetLength(0);
            _PrepareModelParameterFunctions(predictorsCount, out LinearRegressionModelParameterFunction[] modelParamsFunc);
            base.Reset(responseTrainData, predictorsTrainData, modelParamsFunc);
        }

        /// <summary>
        /// Gets the value of the model intercept, after training.
        /// </summary>
        /// <returns>Value of the model intercept</returns>
        /// <exception cref="SimpleLinearRegressionException">Linear regression was not performed or model has not intercept.</exception>
        public double ModelInterceptValue()
        {
            GetModelInterceptValue(out double modelInterceptValue);
            return modelInterceptValue;
        }

        /// <summary>
        /// Gets the value of the model intercept, after training.
        /// </summary>
        /// <param name="modelInterceptValue">[out] Value of the model intercept</param>
        /// <exception cref="SimpleLinearRegressionException">Linear regression was not performed or model has not intercept.</exception>
        public void GetModelInterceptValue(out double modelInterceptValue)
        {
            if (!_usesModelIntercept)
            {
                throw new SimpleLinearRegressionException(Resources.Exception_HasNoIntercept);
            }
            base.GetModelParamValue(0, out modelInterceptValue);
        }

        /// <summary>
        /// Gets the confidence range for the model intercept value, after training.
        /// </summary>
        /// <param name="confLevel">Confidence level</param>
        /// <param name="modelInterceptMin">[out] Confidence range for the model intercept value (this is the minimum value of the range)</param>
        /// <param name="modelInterceptMax">[out] Confidence range for the model intercept value (this is the maximum value of the range)</param>
        /// <exception cref="SimpleLinearRegressionException">Linear regression was not performed or model has not intercept.</exception>
        public void GetModelInterceptEstimate(double confLevel, out double modelInterceptMin, out double modelInterceptMax)
        {
            if(!_usesModelIntercept)
            {
                throw new SimpleLinearRegressionException(Resources.Exception_HasNoIntercept);
            }
            base.GetModelParamEstimate(0, confLevel, out modelInterceptMin, out modelInterceptMax);
        }

        /// <summary>
        /// Gets the standard error, t-value and p-value for the model intercept value, after training.
        /// </summary>
        /// <param name="sigma">[out] Standard error of the model intercept</param>
        /// <param name="tValue">[out] t-value of the model intercept</param>
        /// <param name="pValue">[out] p-value of the model intercept</param>
        /// <exception cref="SimpleLinearRegressionException">Linear regression was not performed or model has not intercept.</exception>
        public void GetModelInterceptEstimate(out double? sigma, out double? tValue, out double? pValue)
        {
            if (!_usesModelIntercept)
            {
                throw new SimpleLinearRegressionException(Resources.Exception_HasNoIntercept);
            }
            GetModelInterceptValue(out double paramValue);

            sigma = (double)base.Statistics.errorDispersion * System.Math.Sqrt((double)_errorsMatrix[0, 0]);
            if (sigma == null || double.IsNaN((double)sigma))
            {
                sigma = null;
                tValue = null;
                pValue = null;
                return;
            }
            if (MathBase.EqualToZero((double)sigma))
            {
                tValue = double.MaxValue;
                pValue = 0.0;
                return;
            }
            tValue = paramValue / sigma;
            pValue = 2.0 * Statistic.CumulativeDistribution_NormalDistribution(-System.Math.Abs((double)tValue));
        }

        /// <summary>
        /// Gets the value of the model parameter for a specific predictor, after training.
        /// </summary>
        /// <param name="predictorIndex">The index of a predictor, starting on 0.</param>
        /// <returns>Value of the model parameter for predictorIndex-th predictor</returns>
        /// <exception cref="SimpleLinearRegressionException">Linear regression was not performed.</exception>
        /// <exception cref="LinearRegressionException">Invalid value for predictorIndex.</exception>
        public double ModelParamValueForPredictor(int predictorIndex)
        {
            GetModelParamValueForPredictor(predictorIndex, out double modelParamValue);
            return modelParamValue;
        }

        /// <summary>
        /// Gets the value of the model parameter for a specific predictor, after training.
        /// </summary>
        /// <param name="predictorIndex">The index of a predictor, starting on 0.</param>
        /// <param name="modelParamValue">[out] Value of the model parameter for predictorIndex-th predictor</param>
        /// <exception cref="SimpleLinearRegressionException">Linear regression was not performed.</exception>
        /// <exception cref="LinearRegressionException">Invalid value for predictorIndex.</exception>
        public void GetModelParamValueForPredictor(int predictorIndex, out double modelParamValue)
        {
            _CheckValidPredictorIndex(predictorIndex);
            if (_usesModelIntercept)
            {
                base.GetModelParamValue(predictorIndex + 1, out modelParamValue);
            }
            else
            {
                base.GetModelParamValue(predictorIndex, out modelParamValue);
            }
        }

        /// <summary>
        /// Gets the confidence range for the value of the model parameter of a specific predictor, after training.
        /// </summary>
        /// <param name="predictorIndex">The index of a predictor, starting on 0.</param>
        /// <param name="confLevel">Confidence level</param>
        /// <param name="modelParamValueMin">[out] Confidence range for the model parameter for predictorIndex-th predictor (this is the minimum value of the range)</param>
        /// <param name="modelParamValueMax">[out] Confidence range for the model parameter for predictorIndex-th predictor (this is the maximum value of the range)</param>
        /// <exception cref="SimpleLinearRegressionException">Linear regression was not performed.</exception>
        /// <exception cref="LinearRegressionException">Invalid value for predictorIndex.</exception>
        public void GetModelParamEstimateForPredictor(int predictorIndex, double confLevel, out double modelParamValueMin, out double modelParamValueMax)
        {
            _CheckValidPredictorIndex(predictorIndex);
            if (_usesModelIntercept)
            {
                predictorIndex++;
            }
            base.GetModelParamEstimate(predictorIndex, confLevel, out modelParamValueMin, out modelParamValueMax);
        }

        /// <summary>
        /// Gets the standard error, t-value and p-value for the model parameter of a specific predictor, after training.
        /// </summary>
        /// <param name="predictorIndex">The index of a predictor, starting on 0.</param>
        /// <param name="sigma">[out] Standard error of the model parameter for predictorIndex-th predictor</param>
        /// <param name="tValue">[out] t-value of the model parameter for predictorIndex-th predictor</param>
        /// <param name="pValue">[out] p-value of the model parameter for predictorIndex-th predictor</param>
        /// <exception cref="SimpleLinearRegressionException">Linear regression was not performed.</exception>
        public void GetModelParamEstimateForPredictor(int predictorIndex, out double? sigma, out double? tValue, out double? pValue)
        {
            sigma = null;
            tValue = null;
            pValue = null;
            if (_usesModelIntercept)
            {
                predictorIndex++;
            }
            if (_modelParams[predictorIndex].calcIndex == -1)
            {
                return;
            }
            double paramValue = -1.0;
            base.GetModelParamValue(predictorIndex, out paramValue);
            int calcIndex = _modelParams[predictorIndex].calcIndex;
            sigma = (double)base.Statistics.errorDispersion * System.Math.Sqrt((double)_errorsMatrix[calcIndex, calcIndex]);
            if (sigma == null || sigma == 0.0 || sigma.Equals(double.NaN))
            {
                return;
            }
            tValue = paramValue / sigma;
            pValue = 2.0 * Statistic.CumulativeDistribution_NormalDistribution(-System.Math.Abs((double)tValue));
        }

        /// <summary>
        /// Bulds modelParams itself and modelParamsFunc array
        /// </summary>
        /// <remarks>Needs to be customize, since each particular case may differs, like when model includes intercept.</remarks>
        protected override void _PrepareModelParamsData()
        {
            if(_modelParamsFunc == null)
            {
                _PrepareModelParameterFunctions(base.PredictorsCount, out _modelParamsFunc);
            }            
            if(_usesModelIntercept)
            {
                base.ResetModelParamsCount(base.PredictorsCount + 1);
            }
            else
            {
                base.ResetModelParamsCount(base.PredictorsCount);
            }
            base._PrepareModelParamsData();
        }

        private void _PrepareModelParameterFunctions(int predictorsCount, out LinearRegressionModelParameterFunction[] modelParamsFunc)
        {
            if (_usesModelIntercept)
            {
                modelParamsFunc = new LinearRegressionModelParameterFunction[predictorsCount + 1];

                //Function for model intercept -> Always is 1.0
                modelParamsFunc[0] = (xPredictors) => { return 1.0; };

                //Functions for predictors
                for (int predictorIndex = 0; predictorIndex < predictorsCount; predictorIndex++)
                {
                    int index = predictorIndex;
                    modelParamsFunc[predictorIndex + 1] = (xPredictors) => { return xPredictors[index]; };
                }
            }
            else//Only predictors
            {
                modelParamsFunc = new LinearRegressionModelParameterFunction[predictorsCount];

                for (int predictorIndex = 0; predictorIndex < predictorsCount; predictorIndex++)
                {
                    int index = predictorIndex;
                    modelParamsFunc[predictorIndex] = (xPredictors) => { return xPredictors[index]; };
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets an indicator of whether model has intercept.
        /// </summary>
        public virtual bool UsesModelIntercept
        {
            get
            {
                return _usesModelIntercept;
            }
            set
            {
                if(_usesModelIntercept != value)
                {
                    _usesModelIntercept = value;
                    _InvalidateBuild();
                    _modelParamsFunc = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Indicates whether there is a free coefficient in the regression model.
        /// </summary>
        /// <returns>True when the model has intercept.</returns>
        protected override bool HasFreeCoeff()
        {
            return _usesModelIntercept;
        }
    }
}
