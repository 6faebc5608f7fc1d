/*
 * Fits a linear regression in which each model parameter's regressor value is produced by a
 * caller-supplied function of the predictor vector. Reset stores those functions, and
 * _PrepareModelParamsData runs every training row through them to build the regressor table.
 * _Rebuild combines _errorsMatrix with that table and the response column to get the coefficient
 * values. Predictions sum regressor times coefficient, with intervals built from the t critical
 * value, the error dispersion and the quadratic form x·E·xᵀ. Leave-one-out predictions refit a
 * second instance once per omitted row.
 */
using System;
using RENDALOR.Math.Regression.Linear.Properties;
using RENDALOR.Math.Matrices;
using RENDALOR.Math.Model;
using RENDALOR.Math.Tools;

namespace RENDALOR.Math.Regression.Linear
{
    /// <summary>
    /// Maps one predictor vector to the regressor value of one model parameter; it receives null
    /// when the model has no predictors.
    /// </summary>
    public delegate double LinearRegressionModelParameterFunction(double[] x);

    public class LinearRegression : MathModel
    {
        /// <summary>
        /// Holds one function per model parameter, indexed like _modelParams; _Reset discards the
        /// array when the predictor or parameter count changes.
        /// </summary>
        protected LinearRegressionModelParameterFunction[] _modelParamsFunc;

        /// <summary>
        /// Runs the base checks first, then, only when predictors exist, rejects predictor train
        /// data that is absent or contains any null entry.
        /// </summary>
        protected override bool _TrainDataIsValid(out string error)
        {
            if (!base._TrainDataIsValid(out error))
            {
                return false;
            }

            if (PredictorsCount > 0)
            {
                if (_predictorsTrainData == null)
                {
                    error = Resources.Exception_MissingOrNullTrainData;
                    return false;
                }
                if (MathTools.ContainsNulls(_predictorsTrainData))
                {
                    error = Resources.Exception_MissingOrNullTrainData;
                    return false;
                }
            }

            error = "";
            return true;
        }

        /// <summary>
        /// Null or null-containing predictor data is accepted only when PredictorsCount is 0, and
        /// each function is then called with null. A missing function raises an error that names
        /// the parameter, or gives its index when the name is empty.
        /// </summary>
        protected virtual void _GetModelParamsDataFromPredictorsData(double?[] predictorsData, out double[] modelParamsData)
        {
            if (PredictorsCount > 0)
            {
                if (predictorsData == null || MathTools.ContainsNulls(predictorsData))
                {
                    throw new LinearRegressionException(Resources.Exception_InvalidPredictorsData);
                }
            }

            modelParamsData = new double[ModelParamsCount];
            double[] predictors = null;
            for (int i = 0; i < ModelParamsCount; i++)
            {
                if (_modelParamsFunc[i] == null)
                {
                    string exceptionMessage;
                    if (_modelParams[i].name == "")
                    {
                        exceptionMessage = string.Format(Resources.Exception_NullModelParamFunction, i);
                    }
                    else
                    {
                        exceptionMessage = string.Format(Resources.Exception_NullModelParamFunction, _modelParams[i].name);
                    }
                    throw new LinearRegressionException(exceptionMessage);
                }

                if (predictorsData == null)
                {
                    modelParamsData[i] = _modelParamsFunc[i](null);
                }
                else
                {
                    // The functions receive a non-nullable copy, which is valid here because nulls
                    // were rejected above whenever predictors exist.
                    MathTools.MakeNotNullableData(predictorsData, ref predictors);
                    modelParamsData[i] = _modelParamsFunc[i](predictors);
                }
            }
        }
        
        /// <summary>
        /// Non-nullable overload that wraps the array as nullable and reuses the validating
        /// overload.
        /// </summary>
        protected void _GetModelParamsDataFromPredictorsData(double[] predictorsData, out double[] modelParamsData)
        {
            MathTools.MakeNullableData(predictorsData, out var predictorsDataNullable);
            _GetModelParamsDataFromPredictorsData(predictorsDataNullable, out modelParamsData);
        }

        protected override void _PrepareModelParamsData()
        {
            // Rows are parameters and columns are training rows. With 2 parameters and 3 rows the
            // table is 2×3, and column i holds f0(x_i) and f1(x_i).
            _modelParamsEntryTrainData = new double?[ModelParamsCount, TrainDataCount];
            for (int i = 0; i < TrainDataCount; i++)
            {
                GetPredictorsTrainData(i, out var predictorsData);
                _GetModelParamsDataFromPredictorsData(predictorsData, out var modelParamsData);
                for (int j = 0; j < ModelParamsCount; j++)
                {
                    _modelParamsEntryTrainData[j, i] = modelParamsData[j];
                }
            }
        }

        protected override void _Reset(int trainDataCount, int predictorsCount, int modelParamsCount)
        {
            int oldPredictorsCount = PredictorsCount;
            int oldModelParamsCount = ModelParamsCount;

            base._Reset(trainDataCount, predictorsCount, modelParamsCount);
            // A change in the training row count alone keeps the functions, so a resize does not
            // force them to be set again.
            if (oldPredictorsCount != PredictorsCount || oldModelParamsCount != ModelParamsCount)
            {
                _modelParamsFunc = null;
            }
        }

        /// <summary>
        /// The product E·X is multiplied by the response column, and each entry of the result goes
        /// to the parameter at _modelCalcParamsEntryIndex[i]. Parameters outside the calculated set
        /// keep their earlier value.
        /// </summary>
        protected override void _Rebuild()
        {
            Matrix.MultiplyMatrices(_errorsMatrix, _modelParamsCalcTrainData, out double?[,] xmMatrix);
            Matrix.MakeMatrixFromVectorColumn(_responseTrainData, out double?[,] yMatrix);

            Matrix.MultiplyMatrices(xmMatrix, yMatrix, out double?[,] yEstProjectedMatrix);
            Matrix.MakeVectorColumnFromMatrix(yEstProjectedMatrix, out double?[] nonReducedModelParamsData);

            for (int i = 0; i < ModelParamsCalcCount; i++)
            {
                _modelParams[_modelCalcParamsEntryIndex[i]].value = nonReducedModelParamsData[i];
            }
        }

        protected override void _GetPredictionAndEstimates(double[] xPredictors, double confLevel, bool calcEstimates, out double prediction, out double predictionMin, out double predictionMax, out double modelMin, out double modelMax)
        {
            if (PredictorsCount > 0 && xPredictors == null)
            {
                throw new LinearRegressionException(Resources.Exception_InvalidPredictorsData);
            }

            // Build must run before the coefficient values are read below.
            Build();

            double[] modelParamsData;
            if (xPredictors == null)
            {
                // When there are no predictors, a single constant regressor of 1.0 is used in
                // place of calling the functions.
                modelParamsData = new double[1] { 1.0 };
            }
            else
            {
                _GetModelParamsDataFromPredictorsData(xPredictors, out modelParamsData);
            }
            
            prediction = 0.0;
            // Only calculated parameters contribute. With coefficients 2 and 3 and regressors 1
            // and 4, the prediction is 2·1 + 3·4 = 14.
            for (int j = 0; j < ModelParamsCalcCount; j++)
            {
                int modelParamIndex = _modelCalcParamsEntryIndex[j];
                prediction += modelParamsData[modelParamIndex] * (_modelParams[modelParamIndex].value.Value);
            }

            // When estimates are not requested, all four bounds are returned as 0.0.
            if (!calcEstimates)
            {
                predictionMin = 0.0;
                predictionMax = 0.0;
                modelMin = 0.0;
                modelMax = 0.0;
                return;
            }

            var modelEstimate = _GetModelEstimate(confLevel);

            // The regressor vector becomes a 1×k row x, and sumMatrix holds the 1×1 value h =
            // x·E·xᵀ.
            modelParamsData = GetIndependentXPredictors(modelParamsData);    
            MathTools.MakeNullableData(modelParamsData, out double?[] modelParams);

            Matrix.MakeMatrixFromVectorRow(modelParams, out double?[,] xParamsMatrix);
            Matrix.TransposeMatrix(xParamsMatrix, out double?[,] xParamsMatrixTrans);
            Matrix.MultiplyMatrices(xParamsMatrix, _errorsMatrix, out double?[,] inverseMatrix);
            Matrix.MultiplyMatrices(inverseMatrix, xParamsMatrixTrans, out double?[,] sumMatrix);

            // The prediction interval uses t·s·√(1+h). With t = 2, s = 0.5 and h = 0.44, the
            // half-width is 2·0.5·1.2 = 1.2.
            double minMaxAdd = modelEstimate.tCritical.Value * _modelStatistics.errorDispersion.Value * System.Math.Sqrt(1.0 + sumMatrix[0, 0].Value);

            predictionMin = prediction - minMaxAdd;
            predictionMax = prediction + minMaxAdd;

            // The model interval omits the 1, giving t·s·√h. With the same numbers this is about
            // 0.663, so it is narrower than the prediction interval.
            minMaxAdd = modelEstimate.tCritical.Value * _modelStatistics.errorDispersion.Value * System.Math.Sqrt(sumMatrix[0, 0].Value);

            modelMin = prediction - minMaxAdd;
            modelMax = prediction + minMaxAdd;
        }

        /// <summary>
        /// The half-width for each calculated parameter is t·s·√E[i,i]. The diagonal is read at
        /// calc index i, but the bounds are stored at entry index j. These are nullable operations,
        /// so a null factor yields null bounds.
        /// </summary>
        protected override void _CalcModelParamsEstimates(MathModel.ModelEstimate modelEstimate)
        {
            double?[] paramErrors = new double?[ModelParamsCount];
            for (int i = 0; i < ModelParamsCalcCount; i++)
            {
                int j = _modelCalcParamsEntryIndex[i];

                paramErrors[j] = modelEstimate.tCritical * Statistics.errorDispersion * System.Math.Sqrt(_errorsMatrix[i, i].Value);

                modelEstimate.modelParamsMinValue[j] = _modelParams[j].value - paramErrors[j];
                modelEstimate.modelParamsMaxValue[j] = _modelParams[j].value + paramErrors[j];
            }
        }

        public void SetModelParamFunction(int modelParamIndex, LinearRegressionModelParameterFunction modelParamFunc)
        {
            _CheckValidModelParamIndex(modelParamIndex);

            _modelParamsFunc[modelParamIndex] = modelParamFunc;
            // Marks the fit stale so the next Build refits with the new function.
            _InvalidateBuild();
        }

        /// <summary>
        /// A null function array is rejected before any state is reset. The parameter count is
        /// taken from the array length, and the functions are copied into a new array of that
        /// length.
        /// </summary>
        public void Reset(double[] responseTrainData, double[,] predictorsTrainData, LinearRegressionModelParameterFunction[] modelParamsFunc)
        {
            if (modelParamsFunc == null)
            {
                throw new LinearRegressionException(Resources.Exception_MissingModelParamFunctions);
            }

            base.Reset(responseTrainData, predictorsTrainData);

            ResetModelParamsCount(modelParamsFunc.GetLength(0));
            _modelParamsFunc = new LinearRegressionModelParameterFunction[ModelParamsCount];

            for (int i = 0; i < ModelParamsCount; i++)
            {
                _modelParamsFunc[i] = modelParamsFunc[i];
            }
        }

        /// <summary>
        /// Q2 is supported through the leave-one-out predictions computed below.
        /// </summary>
        protected override bool CanCalculateQ2()
        {
            return true;
        }

        /// <summary>
        /// Copies every row except trainDataIndex into the target, so later rows shift down by one.
        /// With 4 rows and index 1 skipped, rows 0, 2 and 3 become 0, 1 and 2. Null responses and
        /// null predictor values are not written, and the function array is cloned shallowly.
        /// </summary>
        private void _FillLeaveOneOutModel(LinearRegression linearRegression, int trainDataIndex)
        {
            linearRegression.Reset(TrainDataCount - 1, PredictorsCount);
            linearRegression.ResetModelParamsCount(ModelParamsCount);
            linearRegression._modelParamsFunc = (LinearRegressionModelParameterFunction[])_modelParamsFunc.Clone();

            int trainDataIndexJ = 0;
            for (int trainDataIndexI = 0; trainDataIndexI < TrainDataCount; trainDataIndexI++)
            {
                if (trainDataIndexI != trainDataIndex)
                {
                    GetResponseTrainData(trainDataIndexI, out double? responseValue);
                    if (responseValue.HasValue)
                    {
                        linearRegression.SetResponseTrainData(trainDataIndexJ, responseValue.Value);
                    }

                    GetPredictorsTrainData(trainDataIndexI, out double?[] predictorsValues);

                    for (int i = 0; i < PredictorsCount; i++)
                    {
                        if (predictorsValues[i].HasValue)
                        {
                            linearRegression.SetPredictorTrainData(i, trainDataIndexJ, predictorsValues[i].Value);
                        }
                    }
                    trainDataIndexJ += 1;
                }
            }
        }
        
        /// <summary>
        /// One instance is refilled and refitted for every omitted row. A row with any null
        /// predictor gets a null prediction instead of being predicted from partial input.
        /// </summary>
        protected override void CalculatePredictionsLoo(out double?[] predictionsLoo)
        {
            predictionsLoo = new double?[TrainDataCount];
            var linearRegression = new LinearRegression();
            double[] predictorsDataNotNullable = null;
            for (int trainDataIndex = 0; trainDataIndex < TrainDataCount; trainDataIndex++)
            {
                _FillLeaveOneOutModel(linearRegression, trainDataIndex);

                GetPredictorsTrainData(trainDataIndex, out double?[] predictorsData);
                if (MathTools.ContainsNulls(predictorsData))
                {
                    predictionsLoo[trainDataIndex] = null;
                    continue;
                }
                MathTools.MakeNotNullableData(predictorsData, ref predictorsDataNotNullable);
                predictionsLoo[trainDataIndex] = linearRegression.Predict(predictorsDataNotNullable);
            }
        }
    }
}
