using System;
using System.Collections.Generic;
using RENDALOR.Math;
using RENDALOR.Math.Statistics;
using RENDALOR.Math.Matrices;
using RENDALOR.Math.Tools;
using RENDALOR.Math.Model.Properties;

namespace RENDALOR.Math.Model
{
    /// <summary>
    /// Base for parametric models. Subclasses supply parameter data, fitting, estimates and
    /// predictions. This class handles validation, linear dependency removal, the Fisher and errors
    /// matrices, and caching.
    /// </summary>
    public class MathModel
    {

        // Train data of the model .................................
        protected int _trainDataCount;
        /// <summary>
        /// Zero means a response-only model with no predictor array.
        /// </summary>
        private int _predictorsCount;

        // Supported by subclasses .................................
        //
        private bool _built = false;
        private bool _canBuild = false;

        /// <summary>
        /// Digits used to round confidence levels into cache keys. The setter accepts 1 to 8.
        /// </summary>
        private int _confLevelFractionDigits = 4;

        /// <summary>
        /// Gets or sets if the mathematical model should check for linear dependency in training data.
        /// </summary>
        /// <value><c>true</c> if check for linear dependency
		/// in training data; otherwise, <c>false</c>.</value>
        public bool CheckForLinearDependency
        {
            get { return _checkForLinearDependency; }
            set { _checkForLinearDependency = value; }
        }
        private bool _checkForLinearDependency = true;

        /// <summary>
        /// Gets or sets if a <see cref="LinearDependencyException" /> is thrown when linear dependency in training data is detected.
        /// </summary>
        /// <value><c>true</c> if a <see cref="LinearDependencyException" />
		/// is thrown when linear dependency in training data is detected; otherwise, <c>false</c>.</value>
        public bool RaiseLinearDependencyError
        {
            get { return _raiseLinearDependencyError; }
            set { _raiseLinearDependencyError = value; }
        }
        private bool _raiseLinearDependencyError = false;

        /// <summary>
        /// Null until the first preparation. Afterwards it holds dependent entry indices, or is
        /// empty.
        /// </summary>
        private List<int> _linearDependencyIndexList = null;
    
        /// <summary>
        /// Gets the model parameters entry count.
        /// </summary>
        /// <value>The model parameters entry count.</value>
        public int ModelParamsEntryCount { get { return _modelParamsEntryCount; } }
        /// <summary>
        /// Gets the model parameters calculation count, e.q. the model parameters number after linear dependency check and removal.
        /// </summary>
        /// <value>The model parameters calculation count.</value>
        public int ModelParamsCalcCount { get { return _modelParamsCalcCount; } }

        /// <summary>
        /// Entry count is the rows produced by the subclass. Calc count is what remains after
        /// linear dependency removal. The index array maps calc index to entry index.
        /// </summary>
        protected int _modelParamsEntryCount;
        protected int _modelParamsCalcCount;
        protected int[] _modelCalcParamsEntryIndex;

        // True train data (response and predictors)
        //
        protected double?[] _responseTrainData;          // TrainDataCount (tipically: e, k, Y, B, x1, x2, x1x2, etc.)
        protected double?[,] _predictorsTrainData;       // [PredictorsCount x TrainDataCount] (tipically: T, x, x1, x2, etc.)

        // Predictions at train data, computed by the mathematical model
        //
        protected double?[] _responsePrediction;         // TrainDataCount (tipically: e', k', Y', B', etc.)

        // Train data for model parameters, computed from true data
        //  (Remark: identified as a, b, c, etc, by some authors)
        //
        protected double?[,] _modelParamsEntryTrainData; // [ModelParamsEntryCount x TrainDataCount] (tipically; (columns of J (Jacobian))
        /// <summary>
        /// Same layout as the entry data, but only rows of kept parameters.
        /// </summary>
        protected double?[,] _modelParamsCalcTrainData;

        // Auxiliar train data, computed from true data
        //
        protected double?[,] _experMatrix;      // [ModelParamsCalcCount x TrainDataCount] (labeled as E)
        /// <summary>
        /// Both are calc count by calc count. The errors matrix is the inverse of the Fisher
        /// matrix.
        /// </summary>
        protected double?[,] _fisherMatrix;     // [ModelParamsCalcCount x ModelParamsCalcCount] (labeled as B)
        protected double?[,] _errorsMatrix;     // [ModelParamsCalcCount x ModelParamsCalcCount] (labeled as A)

        // Caching to speed-up model parameter estimation
        //
        protected Dictionary<string, ModelEstimate> _modelEstimates = new Dictionary<string, ModelEstimate>();

        // Model parameters at true data (computed by subclasses)
        //
        protected ModelParameter[] _modelParams = null;

        // Model statistics and validation statistics at train data
        //
        protected ParametricModelStatistics _modelStatistics = new ParametricModelStatistics();

        private void initializeModelParamsCount()
        {
            _modelParamsEntryCount = 0;
            _modelParamsCalcCount = 0;
            _modelCalcParamsEntryIndex = null;
            _modelParams = null;
        }

        /// <summary>
        /// Determines if the model includes a free model term.
        /// </summary>
        /// <returns><c>true</c> if the models includes a free model term, <c>false</c> otherwise.</returns>
        protected virtual bool HasFreeCoeff()
        {
            return false;
        }

        /// <summary>
        /// Resets the model parameters count.
        /// </summary>
        /// <param name="modelParamsCount">The model parameters count.</param>
        protected void ResetModelParamsCount(int modelParamsCount)
        {
            _modelParamsEntryCount = modelParamsCount;
            _modelParamsCalcCount = modelParamsCount;
            // Identity map: calc index i points to entry index i until linear dependency removal
            // compacts it.
            _modelCalcParamsEntryIndex = new int[modelParamsCount];
            for (int i = 0; i < modelParamsCount; i++)
            {
                // Map entry and calc parameters id
                _modelCalcParamsEntryIndex[i] = i;
            }
        }

        /// <summary>Checks for valid training data.</summary>
        protected void _CheckValidTrainData()
        {
            // An empty error string falls back to the generic missing-data message.
            if (!_TrainDataIsValid(out var error))
            {
                if (error != "")
                {
                    throw new MathModelException(error);
                }
                throw new MathModelException(Resources.Exception_MissingOrNullTrainData);
            }
        }

        /// <summary>Checks for valid training data index.</summary>
        /// <param name="trainDataIndex">The training data index.</param>
        /// <exception cref="MathModelException"></exception>
        protected void _CheckValidTrainDataIndex(int trainDataIndex)
        {
            if (!(trainDataIndex >= 0 && trainDataIndex < _trainDataCount))
            {
                throw new MathModelException(
                    string.Format(Resources.Exception_InvalidTrainDataIndex, trainDataIndex));
            }
        }

        /// <summary>
        /// Checks for valid predictors data.
        /// @throws MathModelException error
        /// </summary>
        /// <param name="xPredictors">The predictors.</param>
        protected void _CheckValidPredictorsData(double[] xPredictors)
        {
            // A specific message is thrown as MathMatrixException, the generic one as
            // MathModelException. Callers catching only one type miss the other.
            if (!_PredictorsDataIsValid(xPredictors, out var error))
            {
                if (error != "")
                {
                    throw new MathMatrixException(error);
                }
                throw new MathModelException(Resources.Exception_InvalidPredictorsData);
            }
        }

        /// <summary>Checks for valid predictor index.</summary>
        /// <param name="predictorIndex">The predictor index.</param>
        /// <exception cref="MathModelException"></exception>
        protected void _CheckValidPredictorIndex(int predictorIndex)
        {
            if (!(predictorIndex >= 0 && predictorIndex < _predictorsCount))
            {
                throw new MathModelException(
                    string.Format(Resources.Exception_InvalidPredictorIndex, predictorIndex));
            }
        }

        /// <summary>Checks for valid model parameter index.</summary>
        /// <param name="modelParamIndex">Index of the model parameter.</param>
        /// <exception cref="MathModelException"></exception>
        protected void _CheckValidModelParamIndex(int modelParamIndex)
        {
            if (!(modelParamIndex >= 0 && modelParamIndex < _modelParamsEntryCount))
            {
                throw new MathModelException(
                    string.Format(Resources.Exception_InvalidModelParamIndex, modelParamIndex));
            }
        }

        /// <summary>
        /// Gets or sets if an exception will be thrown if predictors count
        /// is greater or equal then the training data count.
        /// </summary>
        /// <value><c>true</c> if an exception will be thrown if
        /// predictors count is greater or equal then the training data count;
        /// otherwise, <c>false</c>.</value>
        public bool ThrowIfTooManyPredictors
        {
            get { return _throwIfTooManyPredictors; }
            set { _throwIfTooManyPredictors = value; }
        }
        private bool _throwIfTooManyPredictors = true;

        /// <summary>Prepares the mathematical model for calculations.</summary>
        protected void _PrepareForCalculations()
        {
            // Initialize parameteres at train data
            //
            _responsePrediction = new double?[_trainDataCount];

            // Prepare model parameters data (tipycally deviates, derivatives)
            //
            _PrepareModelParamsData(); // (sets _modelParamsEntryTrainData)
            // A subclass that produces no model parameter data leaves the model with zero
            // parameters. No matrices are built, and the errors matrix stays null.
            if (_modelParamsEntryTrainData == null)
            {
                initializeModelParamsCount();
                return;
            }

            // Columns must be data points. A row count is not checked here, beyond the limit
            // below.
            if (_modelParamsEntryTrainData.GetLength(1) != _trainDataCount)
            {
                throw new MathModelException(
                    string.Format(Resources.Exception_InconsistentModelParamsTrainDataSize,
                        _modelParamsEntryTrainData.GetLength(1), _trainDataCount));
            }
            // The check counts model parameter rows against data points and requires strictly
            // fewer rows. For example, 5 rows with 5 data points throws, and 5 rows need at least
            // 6 points.
            if (ThrowIfTooManyPredictors && (_modelParamsEntryTrainData.GetLength(0) >= _trainDataCount))
            {
                throw new MathModelException(
                    string.Format(Resources.Exception_DataLessOrEqualThanModelParams,
                        _trainDataCount, _modelParamsEntryTrainData.GetLength(0)));
            }
            // Every matrix step below reads these values as doubles, so nulls are rejected up
            // front.
            if (MathTools.ContainsNulls(_modelParamsEntryTrainData))
            {
                throw new MathMatrixException(Resources.Exception_NullModelParamsTrainData);
            }

            ResetModelParamsCount(_modelParamsEntryTrainData.GetLength(0));
            // Rebuild invalidated first, so _modelParams is null here unless
            // _PrepareModelParamsData created it. In that case the subclass's names and indices
            // are kept. With zero rows it stays null.
            if (_modelParams == null && _modelParamsEntryCount > 0)
            {
                // Create model parameter details
                _modelParams = new ModelParameter[_modelParamsEntryCount];
                for (int i = 0; i < _modelParamsEntryCount; i++)
                {
                    // ModelParameter is a struct. Indexing the array edits the element in place,
                    // whereas copying it into a local first would leave the array unchanged.
                    _modelParams[i].name = string.Format("Model parameter #{0}", i);
                    _modelParams[i].entryIndex = i;
                    _modelParams[i].calcIndex = i;
                }
            }

            // _modelParamsEntryTrainData is [P x N]. Its transpose times itself gives the P x P
            // Fisher matrix. For example, 3 parameters over 10 data points give a 10 x 3 transpose
            // and a 3 x 3 Fisher matrix.
            Matrix.TransposeMatrix(_modelParamsEntryTrainData, ref _experMatrix);
            Matrix.MultiplyMatrices(_modelParamsEntryTrainData, _experMatrix, ref _fisherMatrix);

            if (_checkForLinearDependency)
            {
                // Entries returned are indices of dependent parameters. They are either rejected,
                // when RaiseLinearDependencyError is set, or dropped from the calculation, in
                // which case their calcIndex is -1.
                _linearDependencyIndexList =
                    Matrix.CheckForLinearDependency(_fisherMatrix);
                if (_linearDependencyIndexList.Count > 0)
                {
                    if (_raiseLinearDependencyError)
                    {
                        throw new LinearDependencyException("Linear dependency in training data");
                    }

                    // Remove involved columns and rows from model parameters data
                    // Copy rest of model parameters data to calculation model parameters
                    _modelParamsCalcCount = _modelParamsEntryCount - _linearDependencyIndexList.Count;
                    _modelCalcParamsEntryIndex = new int[_modelParamsCalcCount];

                    // j compacts the kept parameters. For example, with 4 parameters and index 1
                    // dependent, calcIndex becomes [0, -1, 1, 2] and _modelCalcParamsEntryIndex
                    // becomes [0, 2, 3].
                    int j = 0;
                    for (int i = 0; i < _modelParamsEntryCount; i++)
                    {
                        if (_linearDependencyIndexList.Contains(i))
                        {
                            _modelParams[i].calcIndex = -1;
                        }
                        else
                        {
                            _modelParams[i].calcIndex = j;
                            _modelCalcParamsEntryIndex[j] = i;
                            j++;
                        }
                    }

                    // The dependent indices are passed as rows and the column list is empty. Only
                    // the rows of dependent parameters are removed, and every data point (column)
                    // is kept, leaving [calc count x N].
                    Matrix.DeleteRowsAndCols(_modelParamsEntryTrainData,
                        _linearDependencyIndexList, new List<int>(), ref _modelParamsCalcTrainData);
                
                    // Re-do experiment matrix and Fisher matrix
                    Matrix.TransposeMatrix(_modelParamsCalcTrainData, ref _experMatrix);
                    // The Fisher matrix is rebuilt from the reduced rows, so the matrix inverted
                    // below covers only the kept parameters.
                    Matrix.MultiplyMatrices(_modelParamsCalcTrainData, _experMatrix, ref _fisherMatrix);
                }
                else
                {
                    // Both branches leave _modelParamsCalcTrainData filled, because later steps
                    // read it regardless of the check.
                    _modelParamsCalcTrainData = Matrix.CopyMatrix(_modelParamsEntryTrainData);
                }
            }
            else
            {
                // An empty list is stored so that code reading Count or Contains on it works even
                // when the check is off.
                _linearDependencyIndexList = new List<int>();
                _modelParamsCalcTrainData = Matrix.CopyMatrix(_modelParamsEntryTrainData);
            }

            // The errors matrix is calc count by calc count and is indexed by calc index, not by
            // entry index. Rebuild reads it that way.
            Matrix.InvertMatrix(_fisherMatrix, ref _errorsMatrix);
        }

        /// <summary>
        /// Gets the estimate for a given confidence level.
        /// </summary>
        /// <param name="confLevel">The confidence level.</param>
        /// <returns>The model estimate.</returns>
        protected ModelEstimate _GetModelEstimate(double confLevel)
        {
            Statistic.CheckValidConfLevel(confLevel);

            // The cache key is the level rounded to confLevelFractionDigits (default 4). For
            // example, 0.95 and 0.950004 both become 0.95 and share one entry. That entry's
            // tCritical and ranges come from whichever unrounded level first produced the key.
            double _confLevelRounded = System.Math.Round(confLevel, _confLevelFractionDigits);
            string _confLevelKey = _confLevelRounded.ToString();

            if (_modelEstimates.TryGetValue(_confLevelKey, out var _modelEstimate))
            {
                return _modelEstimate;
            }

            // Compute estimates and store in cache
            //
            _modelEstimate = new ModelEstimate()
            {
                confLevel = _confLevelRounded,
                tCritical = Statistic.CriticalValueTwoTail_T(confLevel, DegreesOfFreedom),
                modelParamsMinValue = new double?[_modelParamsEntryCount],
                modelParamsMaxValue = new double?[_modelParamsEntryCount],
            };

            // ModelEstimate is a struct, so the callee receives a copy. The min and max arrays are
            // shared references, so values the override writes into them show up in the cached
            // entry. Assignments the override makes to the struct's own fields (such as tCritical)
            // are lost.
            _CalcModelParamsEstimates(_modelEstimate);
            _modelEstimates.Add(_confLevelKey, _modelEstimate);

            return _modelEstimate;
        }

        /// <summary>Determines if mathematical model train data is valid.</summary>
        /// <param name="error">The error.</param>
        /// <returns><c>true</c> if given mathematical model train data is valid, <c>false</c> otherwise.</returns>
        protected virtual bool _TrainDataIsValid(out string error)
        {
            if (_responseTrainData == null)
            {
                error = Resources.Exception_MissingOrNullTrainData;
                return false;
            }
            if (MathTools.ContainsNulls(_responseTrainData))
            {
                error = Resources.Exception_MissingOrNullTrainData;
                return false;
            }

            error = "";
            return true;
        }

        /// <summary>Determines whether can calculate Q2.</summary>
        /// <returns>
        ///   <c>true</c> if can calculate Q2; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool CanCalculateQ2()
        {
            return false;
        }

        /// <summary>
        /// Calculates the model predictions using the "leave-one-out" approach.
        /// </summary>
        /// <param name="predictionsLoo">The calculated model predictions using the "leave-one-out" approach.</param>
        /// <remarks>
        /// The default behavior is to return an array filled with nulls.
        /// Subclasses should implement this metho to provide calculation.
        /// </remarks>
        protected virtual void CalculatePredictionsLoo(out double?[] predictionsLoo)
        {
            // Base behaviour is one null per data point, meaning not predicted.
            predictionsLoo = new double?[TrainDataCount];
        }

        /// <summary>
        /// Gets or sets the confidence level fraction digits.
        /// </summary>
        /// <value>The confidence level fraction digits.</value>
        public int confLevelFractionDigits
        {
            get
            {
                return _confLevelFractionDigits;
            }
            set
            {          
                // Setting the same value keeps the cache. Any change clears it, because every key
                // depends on the rounding. Accepted range is 1 to 8.
                if (value != _confLevelFractionDigits)
                {
                    if (value < 1 || value > 8)
                    {
                        throw new MathMatrixException(Resources.Exception_InvalidConfLevelFractionDigits);
                    }

                    _confLevelFractionDigits = value;
                    _modelEstimates.Clear();
                }
            }
        }

        /// <summary>
        /// Gets the model estimates and validation statistics
        /// assuming a determined statistical significance level (alpha-value).
        /// </summary>
        /// <value>The model estimates and validation statistics<
        /// assuming a determined statistical significance level (alpha-value).</value>
        public ParametricModelStatistics Statistics
        {
            get { return _modelStatistics; }
        }

        /// <summary> Computes the model degrees of freedom </summary>
        public virtual int DegreesOfFreedom
        {
            get
            {
                // Uses the calc count, so parameters removed for linear dependency raise the
                // degrees of freedom.
                return Statistic.DegreesOfFreedom(_responseTrainData.GetLength(0), _modelParamsCalcCount);
            }
        }

        /// <summary>
        /// Gets if the model has been built.
        /// Returns val true if the model has been built, false otherwise </summary>
        public bool Built
        {
            get { return _built; }
        }

        /// <summary>
        /// Gets if the model can be built.
        /// Returns val true if the model can be built, false otherwise </summary>
        public bool CanBuild
        {
            get { return _canBuild; }
        }

        /// <summary>
        /// Get the number of data-points in train data, always >1, current value is invalid if 0 </summary>
        public int TrainDataCount
        {
            get { return _trainDataCount; }
        }

        /// <summary>
        /// Get the number of predictors, 0 for dependent on response only, current value is invalid if <0  </summary>
        public int PredictorsCount
        {
            get { return _predictorsCount; }
        }

        /// <summary>
        /// Gets the number of model parameters, always <= TrainDataCount, current value is invalid if 0  
        /// Remark: Original data may be ignored by mathematical model, size of mathematical model params train data </summary>
        public int ModelParamsCount
        {
            get { return _modelParamsEntryCount; }
        }

        /// <summary>
        /// Get the i-th response train data.
        /// @pre 0 &lt=i &lt TrainDataCount
        /// @pre valid data, current data is invalid if empty </summary>
        /// <param name="trainDataIndex">The train data index.</param>
        /// <param name="data">The data.</param>
        public void GetResponseTrainData(int trainDataIndex, out double? data)
        {
            _CheckValidTrainDataIndex(trainDataIndex);
            data = _responseTrainData[trainDataIndex];
        }

        /// <summary>
        /// Set the i-th response train data.
        /// @pre 0 &lt= trainDataIndex &lt TrainDataCount
        /// @post rebuild if valid </summary>
        /// <param name="trainDataIndex">The train data index.</param>
        /// <param name="data">The data.</param>
        public void SetResponseTrainData(int trainDataIndex, double data)
        {
            _CheckValidTrainDataIndex(trainDataIndex);
            _responseTrainData[trainDataIndex] = data;
            // Any data change discards predictions, parameters and cached estimates. The next
            // Build recomputes them.
            _InvalidateBuild();
        }

        /// <summary>
        /// Get the mathematical mode response train data array.
        /// Resizes and fills 'data' with valid data, current data is empty if TrainDataCount = 0
        /// or PredictorsCount &lt; 0 (invalid) </summary>
        /// <param name="data">The data.</param>
        public void GetResponseTrainData(out double?[] data)
        {
            // Returns a copy, so changes by the caller do not reach the training data or trigger
            // invalidation.
            data = new double?[_trainDataCount];
            for (int k = 0; k < _trainDataCount; k++)
            {
                data[k] = _responseTrainData[k];
            }
        }

        /// <summary>
        /// Get the predictor i-th train data.
        /// @pre 0 &lt=predictorIndex &lt PredictorsCount
        /// @pre 0 &lt=trainDataIndex &lt TrainDataCount
        /// @pre valid data, current data is invalid if empty  </summary>
        /// <param name="predictorIndex">The predictor index.</param>
        /// <param name="trainDataIndex">The train data index.</param>
        /// <param name="data">The data.</param>
        public void GetPredictorTrainData(int predictorIndex, int trainDataIndex, out double? data)
        {
            _CheckValidPredictorIndex(predictorIndex);
            _CheckValidTrainDataIndex(trainDataIndex);
            data = _predictorsTrainData[predictorIndex, trainDataIndex];
        }

        /// <summary>
        /// Set the predictor i-th train data.
        /// @pre 0 &lt=predictorIndex &lt PredictorsCount
        /// @pre 0 &lt=trainDataIndex &lt TrainDataCount
        /// @post rebuild if valid </summary>
        /// <param name="predictorIndex">The predictor index.</param>
        /// <param name="trainDataIndex">The train data index.</param>
        /// <param name="data">The data.</param>
        public void SetPredictorTrainData(int predictorIndex, int trainDataIndex, double data)
        {
            _CheckValidPredictorIndex(predictorIndex);
            _CheckValidTrainDataIndex(trainDataIndex);
            _predictorsTrainData[predictorIndex, trainDataIndex] = data;
            // Same invalidation as for response data.
            _InvalidateBuild();
        }

        /// <summary>
        /// Get the i-th predictor train data array.
        /// @pre 0 &lt=predictorIndex &lt PredictorsCount
        /// @pre valid data, current data is invalid if empty
        /// @post resizes and fills data with valid data, current data is invalid
        ///  if TrainDataCount = 0 or PredictorsCount &lt= 0 (invalid)  </summary>
        /// <param name="predictorIndex">The predictor index.</param>
        /// <param name="data">The data.</param>
        public void GetPredictorTrainData(int predictorIndex, out double?[] data)
        {
            _CheckValidPredictorIndex(predictorIndex);
            data = new double?[_trainDataCount];
            for (int k = 0; k < _trainDataCount; k++)
            {
                data[k] = _predictorsTrainData[predictorIndex, k];
            }
        }

        /// <summary>
        /// Get the all predictors train data corresponding to a given predicted response.
        /// @pre 0 &lt=trainDataIndex TrainDataCount 
        /// @post resizes and fills data with valid data, current data is invalid if
        /// empty @post data is empty if PredictorsCount = 0 </summary>
        /// <param name="trainDataIndex">The train data index.</param>
        /// <param name="data">The data.</param>
        public void GetPredictorsTrainData(int trainDataIndex, out double?[] data)
		{
			_CheckValidTrainDataIndex(trainDataIndex);
			// Returns null rather than an empty array. Rebuild checks for null to choose the
			// response-only prediction.
			if (_predictorsCount == 0)
            {
                data = null;
				return;
			}
			data = new double?[_predictorsCount];
			for (int k = 0; k < _predictorsCount; k++)
            {
                data[k] = _predictorsTrainData[k, trainDataIndex];
			}
		}

        /// <summary>
        /// Get the all predictors train data array.
        /// @post resizes and fills data with valid data according to current
        /// state, current data is invalid if empty @post data is empty if PredictorsCount = 0  </summary>
        /// <param name="data">The data.</param>
        public void GetPredictorsTrainData(out double?[,] data)
		{
			if (_predictorsCount == 0)
			{
                data = null;
				return;
			}
			data = new double?[_predictorsCount, _trainDataCount];
			for (int i = 0; i < _predictorsCount; i++)
			{
				for (int k = 0; k < _trainDataCount; k++)
				data[i, k] = _predictorsTrainData[i, k];
			}
		}

        /// <summary>
        /// Get i-th model parameter name used in some outputs.
        /// @pre 0 &lt=modelParamIndex &lt ModelParamsCount</summary>
        /// <param name="modelParamIndex">Index of the model parameter.</param>
        /// <returns>The name of the model parameters.</returns>
        public string ModelParamName(int modelParamIndex)
        {
            _CheckValidModelParamIndex(modelParamIndex);
            return _modelParams[modelParamIndex].name;
        }

        /// <summary>
        /// Set i-th model name to be displayed in additional outputs.
        /// @pre 0 &lt= modelParamIndex &lt ModelParamsCount
        /// </summary>
        /// <param name="modelParamIndex">Index of the model parameter.</param>
        /// <param name="name">The name of the model parameters.</param>
        public void SetModelParamName(int modelParamIndex, string name)
        {
            _CheckValidModelParamIndex(modelParamIndex);
            _modelParams[modelParamIndex].name = name;
        }

        /// <summary>
        /// Determines if the model parameters entry at given index has linear dependency.
        /// </summary>
        /// <param name="modelParamIndex">Index of the model parameter.</param>
        /// <returns><c>true</c> if the model parameter has linear dependency, <c>false</c> otherwise.</returns>
        public bool ModelParamHasLinearDependency(int modelParamIndex)
        {
            _CheckValidModelParamIndex(modelParamIndex);
            // calcIndex is -1 only after dependency removal in the last preparation.
            return _modelParams[modelParamIndex].calcIndex == -1;
        }

        /// <summary>
        /// Get the i-th model parameters train data.
        /// @pre 0 &lt= predictorIndex &lt ModelParamsCount
        /// @pre 0 &lt= trainDataIndex &lt TrainDataCount
        /// @pre train data, current data is invalid if MathMathTrainData is empty </summary>
        /// <param name="modelParamIndex">Index of the model parameter.</param>
        /// <param name="trainDataIndex">The train data index.</param>
        /// <param name="data">The data.</param>
        public void GetModelParamTrainData(int modelParamIndex, int trainDataIndex, out double? data)
        {
            _CheckValidModelParamIndex(modelParamIndex);
            _CheckValidTrainDataIndex(trainDataIndex);
            // Reads entry data, including rows of parameters later dropped for linear dependency.
            data = _modelParamsEntryTrainData[modelParamIndex, trainDataIndex];
        }

        /// <summary>
        /// Get the i-th model parameters train data.
        /// @pre 0 &lt= predictorIndex &lt ModelParamsCount
        /// @pre train data, current data is invalid if
        /// MathMathTrainData is empty
        /// @post resizes and fills data with valid data according to
        /// current state, current data is empty if TrainDataCount == 0 or ModelParamsCount == 0 </summary>
        /// <param name="modelParamIndex">Index of the model parameter.</param>
        /// <param name="data">The data.</param>
        public void GetModelParamTrainData(int modelParamIndex, out double?[] data)
        {
            _CheckValidModelParamIndex(modelParamIndex);
            data = new double?[_trainDataCount];
            for (var index = 0; index < _trainDataCount; index++)
            {
                data[index] = _modelParamsEntryTrainData[modelParamIndex, index];
            }
        }

        /// <summary>
        /// Get all model parameters train data for the specified train data index.
        /// @pre 0 &lt= trainDataIndex &lt TrainDataCount
        /// @pre train data, current info is invalid if a prior Build()
        /// not occurred
        /// @post resizes and fills data with valid info according to
        /// current state, @post data is empty if ModelParamsCount == 0  </summary>
        /// <param name="trainDataIndex">The train data index.</param>
        /// <param name="data">The data.</param>
        public void GetModelParamsTrainData(int trainDataIndex, out double?[] data)
        {
            _CheckValidTrainDataIndex(trainDataIndex);
            // Null rather than an empty array when there are no model parameters.
            if (_modelParamsEntryCount == 0)
            {
                data = null;
                return;
            }
            data = new double?[_modelParamsEntryCount];
            for (var index = 0; index < _modelParamsEntryCount; index++)
            {
                data[index] = _modelParamsEntryTrainData[index, trainDataIndex];
            }
        }

        /// <summary>
        /// Get all model parameters train data array
        /// @pre train data, current info is invalid if a prior Build()
        /// not occurred
        /// @post resizes and fills data with valid data according to current
        /// state, current data is empty if ModelParamsCount = 0  </summary>
        /// <param name="data">The data.</param>
        public void GetModelParamsTrainData(out double?[,] data)
		{
			if (_modelParamsEntryCount == 0)
			{
                data = null;
				return;
			}
			data = new double?[_modelParamsEntryCount, _trainDataCount];
			for (int i = 0; i < _modelParamsEntryCount; i++)
			{
				for (int k = 0; k < _trainDataCount; k++)
				{
					data[i, k] = _modelParamsEntryTrainData[i, k];
				}
			}
		}

        /// <summary>
        /// Gets the i-th predicted response train data
        /// @pre 0 &lt= trainDataIndex &lt TrainDataCount
        /// @pre train data, current info is invalid if last Build invokation occurred
        /// after last parameters change, result is build() </summary>
        /// <param name="trainDataIndex">The train data index.</param>
        /// <returns>The response value.</returns>
		public double ResponsePredicted(int trainDataIndex)
        {
			GetResponsePredicted(trainDataIndex, out double data);
			return data;
		}

        /// <summary>
        /// Gets the i-th predicted response train data
        /// @pre 0 &lt= trainDataIndex &lt TrainDataCount
        /// @pre train data, current info is invalid if last Build invokation occurred
        /// after last parameters change, result is build()  </summary>
        /// <param name="trainDataIndex">The train data index.</param>
        /// <param name="data">The data.</param>
        public void GetResponsePredicted(int trainDataIndex, out double data)
		{
			_CheckValidTrainDataIndex(trainDataIndex);
			// Predictions are computed lazily. An entry still null after building throws rather
			// than returning a default.
			Build();
            if (!_responsePrediction[trainDataIndex].HasValue)
            {
                throw new MathModelException(
                    string.Format(Resources.Exception_TrainDataNotPredicted, trainDataIndex));
            }
            data = _responsePrediction[trainDataIndex].Value;
		}

        /// <summary>
        /// Gets the predicted response train data Array
        /// @pre train data, current info is invalid if a prior Build()
        /// not occurred
        /// @post resizes and fills data with valid info according to current
        /// state, @post data is empty TrainDataCount = 0  </summary>
        /// <param name="data">The data.</param>
        public void GetResponsePredicted(out double[] data)
		{
			// One unpredicted point makes the whole call throw. No partial array is returned.
			Build();
			data = new double[_trainDataCount];
			for (int i = 0; i < _trainDataCount; i++)
			{
				if (!_responsePrediction[i].HasValue)
				{
					throw new MathModelException(string.Format(Resources.Exception_TrainDataNotPredicted, i));
				}
				data[i] = _responsePrediction[i].Value;
			}
		}

        /// <summary>
        /// Reset the train data to a new size, with null data.
        /// @pre trainDataCount</summary>
        /// <param name="trainDataCount">The train data count.</param>
        public void Reset(int trainDataCount)
        {
            // A response-only model: no predictors, and no preallocated model parameter rows.
            _Reset(trainDataCount, 0, 0);
        }

        /// <summary>
        /// Reset the train data with a set of train data.
        /// @pre responseTrainData</summary>
        /// <param name="responseTrainData">The response train data.</param>
        public void Reset(double[] responseTrainData)
        {
	        if (responseTrainData == null)
	        {
		        throw new MathModelException(Resources.Exception_MissingOrNullTrainData);
	        }

	        // _Reset allocates null-filled arrays of the new size, which are then overwritten with
	        // the given values.
	        _Reset(responseTrainData.GetLength(0), 0, 0);
	        for (var i = 0; i < _trainDataCount; i++)
	        {
		        _responseTrainData[i] = responseTrainData[i];
	        }
        }

        /// <summary>
        /// Reset the train data to a new size, with null data.
        /// @pre trainDataCount
        /// @pre predictorsCount</summary>
        /// <param name="trainDataCount">The train data count.</param>
        /// <param name="predictorsCount">The predictors count.</param>
        public void Reset(int trainDataCount, int predictorsCount)
        {
            _Reset(trainDataCount, predictorsCount, 0);
        }

        /// <summary>
        /// Reset the train data with a set of train data, invalidates current model.
        /// @pre responseTrainData
        /// @pre predictorsTrainData, data size [nPredictors x nTrainData]</summary>
        /// <param name="responseTrainData">The response train data.</param>
        /// <param name="predictorsTrainData">The predictors train data.</param>
        public virtual void Reset(double[] responseTrainData, double[,] predictorsTrainData)
        {
	        if (responseTrainData == null || predictorsTrainData == null)
	        {
		        throw new MathModelException(Resources.Exception_MissingOrNullTrainData);
	        }
	        // Predictors are laid out [predictor, data point], so dimension 1 must match the
	        // response length.
	        if (responseTrainData.GetLength(0) != predictorsTrainData.GetLength(1))
	        {
		        throw new MathModelException(
			        string.Format(Resources.Exception_InconsistentPredictorsTrainDataSize,
				        predictorsTrainData.GetLength(1), responseTrainData.GetLength(0)));
	        }

	        _Reset(responseTrainData.GetLength(0), predictorsTrainData.GetLength(0), 0);
	        for (var i = 0; i < _trainDataCount; ++i)
		    {
			    _responseTrainData[i] = responseTrainData[i];
			    for (var j = 0; j < _predictorsCount; ++j)
			    {
				    _predictorsTrainData[j, i] = predictorsTrainData[j, i];
			    }
		    }
        }

        /// <summary>
        /// Build the model.
        /// @pre valid train data
        /// @post correctly built, Built() and CanBuild() are true</summary>
        public virtual void Build()
        {
            // Before any Reset, _canBuild is false and Build does nothing.
            if (!_built && _canBuild) Rebuild();
        }

        /// <summary>
        /// Rebuild the model.
        /// @pre valid train data
        /// @post correctly built, Built() and CanBuild() are true</summary>
        public void Rebuild()
        {
            // Invalidating first drops the previous results and cached estimates. Both flags are
            // then cleared, so if any later step throws, Build stays a no-op until data is set
            // again or Rebuild is called directly.
            _InvalidateBuild();
            _canBuild = false;
            _built = false;
            _CheckValidTrainData();

            _PrepareForCalculations();

            // The override must set value for every parameter whose calcIndex is not -1. The loop
            // below throws on any null value.
            _Rebuild();

            // Compute error matrix
            for (int i = 0, m, _modelParamsCount = _modelParamsCalcCount; i < _modelParamsCount; i++)
            {
                // m maps calc index i back to the entry index. _modelParams is indexed by entry,
                // and _errorsMatrix by calc.
                m = _modelCalcParamsEntryIndex[i];

                // Check if model parameters are defined
                if (!_modelParams[m].value.HasValue)
                {
                    string error;
                    // Default names are "Model parameter #i", so the index fallback applies only
                    // to a name set to "".
                    if (_modelParams[m].name == "")
                    {
                        error = string.Format(Resources.Exception_NullModelParamValue, m);
                    }
                    else
                    {
                        error = string.Format(Resources.Exception_NullModelParamValue, _modelParams[m].name);
                    }
                    throw new MathMatrixException(error);
                }

                // Compute model parameter covariation by using corresponding experimental error matrix row/column
                _modelParams[m].covariation = new double?[_modelParamsCalcCount];
                for (int J = 0; J < _modelParamsCalcCount; J++)
                {
                    // Each entry is the square root of the absolute value of the errors matrix
                    // entry. For example, -0.04 gives 0.2. Taking the absolute value avoids NaN
                    // for negative entries.
                    _modelParams[m].covariation[J] = System.Math.Sqrt(System.Math.Abs((double)(_errorsMatrix[i, J])));
                }
            }

            // The flags are set before computing predictions. Prediction code that checks Built,
            // or calls Build, then treats the model as ready, and Build does nothing while _built
            // is true.
            _canBuild = true;
            _built = true;

            // Compute model response predictions
            //
            for (int i = 0; i < _trainDataCount; ++i)
            {
                // GetPredictorsTrainData returns null, not an empty array, when there are no
                // predictors. That null selects the response-only prediction path.
                GetPredictorsTrainData(i, out var predictorsData);

                // If no predictors available (independent model for response)
                if (predictorsData == null)
                {
                    GetPrediction(null, out var independentPrediction);
                    _responsePrediction[i] = independentPrediction;
                    continue;
                }

                // Convert nullable input data into double value
                double[] predictors = null;
                // Predictor values are already checked non-null during validation in subclasses.
                // Here they are only unwrapped to plain doubles.
                MathTools.MakeNotNullableData(predictorsData, ref predictors);

                GetPrediction(predictors, out var prediction);
                _responsePrediction[i] = prediction;
            }

            // Compute model statistics and predictions validation
            //
            _RecalcModelStatistics();
        }

        /// <summary>
        /// Gets the value of the i-th model parameter
        /// @pre index between 0 and _modelParams
        /// @pre train data, current info is invalid if last Build invokation occurred
        /// after last parameters change, result is build() </summary>
        /// <param name="modelParamIndex">Index of the model parameter.</param>
        /// <returns>The model parameter value.</returns>
	    public double ModelParamValue(int modelParamIndex)
        {
			GetModelParamValue(modelParamIndex, out double modelParamValue);
			return modelParamValue;
		}

        /// <summary>
        /// Gets the value of the i-th model parameter
        /// @pre index between 0 and _modelParams
        /// @pre train data, current info is invalid if last Build invokation occurred
        /// after last parameters change, result is build() </summary>
        /// <param name="modelParamIndex">Index of the model parameter.</param>
        /// <param name="modelParamValue">The model parameter value.</param>
        public void GetModelParamValue(int modelParamIndex, out double modelParamValue)
		{
			Build();
			_CheckValidModelParamIndex(modelParamIndex);
            // A parameter dropped for linear dependency, or left without a value, reports 0.
            if (_modelParams[modelParamIndex].calcIndex == -1)
            {
                modelParamValue = 0;
                return;
            }
			if (!_modelParams[modelParamIndex].value.HasValue)
			{
				modelParamValue = 0;
				return;
			}
			modelParamValue = _modelParams[modelParamIndex].value.Value;
		}

        /// <summary>
        /// Gets the estimation of the i-th model parameter value
        /// using a confidence level.
        /// @pre index between 0 and _modelParams
        /// @pre train data, current info is invalid if last Build invokation occurred
        /// after last parameters change, result is build() 
        /// @pre confidence level between 80% and 99%, but confidence level 0 is ignored</summary>
        /// <param name="modelParamIndex">Index of the model parameter.</param>
        /// <param name="confLevel">The confidence level.</param>
        /// <param name="modelParamMin">The model param min.</param>
        /// <param name="modelParamMax">The model param max.</param>
        public void GetModelParamEstimate(int modelParamIndex, double confLevel, out double modelParamMin, out double modelParamMax)
		{
			Build();
			_CheckValidModelParamIndex(modelParamIndex);

			// If Build could not run, for example before any Reset, or for a dependent parameter,
			// both bounds are 0 instead of an exception.
			if (!_built || _modelParams[modelParamIndex].calcIndex == -1)
			{
				modelParamMin = 0;
				modelParamMax = 0;
				return;
			}

			ModelEstimate _modelEstimate = _GetModelEstimate(confLevel);
			// The estimate arrays are sized by entry count and indexed by entry index, not calc
			// index.
			if (!_modelEstimate.modelParamsMinValue[modelParamIndex].HasValue ||
                !_modelEstimate.modelParamsMaxValue[modelParamIndex].HasValue)
			{
				string error;
				if (_modelParams[modelParamIndex].name == "")
				{
					error = string.Format(Resources.Exception_ModelParamNotEstimated, modelParamIndex, confLevel);
				}
				else
				{
					error = string.Format(Resources.Exception_ModelParamNotEstimated,
						_modelParams[modelParamIndex].name, confLevel);
				}

				throw new MathModelException(error);
			}

			modelParamMin = _modelEstimate.modelParamsMinValue[modelParamIndex].Value;
			modelParamMax = _modelEstimate.modelParamsMaxValue[modelParamIndex].Value;
		}

        /// <summary>Computes parameters estimates.</summary>
        /// <param name="modelEstimate">The model estimate.</param>
        protected virtual void _CalcModelParamsEstimates(ModelEstimate modelEstimate)
        {
            // Subclasses must override this. The base version always throws.
            throw new MathModelException(string.Format(Resources.Exception_VirtualMethodNotImplemented, GetType().Name, "_CalcModelParamsEstimates"));
        }

        /// <summary>
        /// Predicts the response for a set of predictors using loaded model.
        /// @return val predicted response </summary>
        /// <param name="xPredictors">The predictors.</param>
        /// <returns>The predicted response.</returns>
        public double Predict(double[] xPredictors)
        {
	        _GetPrediction(xPredictors, out var prediction);
	        return prediction;
        }

        /// <summary>
        /// gets the predicted response for a set of predictors using loaded model. </summary>
        /// <param name="xPredictors">The predictors.</param>
        /// <param name="prediction">The prediction.</param>
        public void GetPrediction(double[] xPredictors, out double prediction)
        {
            _GetPrediction(xPredictors, out prediction);
        }

        /// <summary>
        /// gets the estimated predicted response for a set of predictors using loaded model and the given confidence level</summary>
        /// <param name="xPredictors">The predictors.</param>
        /// <param name="confLevel">The confidence level.</param>
        /// <param name="prediction">The prediction.</param>
        /// <param name="predictionMin">The prediction min.</param>
        /// <param name="predictionMax">The prediction max.</param>
        public void GetPredictionEstimate(double[] xPredictors, double confLevel, out double prediction, out double predictionMin, out double predictionMax)
        {
            // The model range outputs are discarded. Use the seven-argument overload to get them.
            _GetPredictionAndEstimates(xPredictors, confLevel, calcEstimates: true, out prediction, out predictionMin, out predictionMax, out _, out _);
        }

        /// <summary>
        /// gets the estimated predicted response for a set of predictors using loaded model and the given confidence level</summary>
        /// <param name="xPredictors">The predictors.</param>
        /// <param name="confLevel">The confidence level.</param>
        /// <param name="prediction">The prediction.</param>
        /// <param name="predictionMin">The prediction min.</param>
        /// <param name="predictionMax">The prediction max.</param>
        /// <param name="modelMin">The model min.</param>
        /// <param name="modelMax">The model max.</param>
        public void GetPredictionEstimate(double[] xPredictors, double confLevel, out double prediction, out double predictionMin, out double predictionMax, out double modelMin, out double modelMax)
        {
            _GetPredictionAndEstimates(xPredictors, confLevel, calcEstimates: true, out prediction, out predictionMin, out predictionMax, out modelMin, out modelMax);
        }

        /// <summary>
        /// Removes the linear dependency predictor values from the given list of actual predictor values.
        /// </summary>
        /// <param name="xPredictors">The predictor values.</param>
        /// <returns>The list of predictor values without the involved in the linear dependency.</returns>
        protected double[] GetIndependentXPredictors(double[] xPredictors)
        {
            if (xPredictors == null)
            {
                return null;
            }

            // Positions are removed using the same indices as the dependent model parameters. For
            // example, [a, b, c, d] with list {1} gives [a, c, d]. This needs
            // _linearDependencyIndexList set by a prior preparation, and it relies on predictor
            // positions lining up with model parameter indices.
            double[] xCalcPredictors = new double[xPredictors.Length - _linearDependencyIndexList.Count];
            var j = 0;
            for (var i = 0; i < xPredictors.Length; i++)
            {
                if (!_linearDependencyIndexList.Exists(ind => ind == i))
                {
                    xCalcPredictors[j] = xPredictors[i];
                    j++;
                }
            }

            return xCalcPredictors;
        }

        #region protected methods

        /// <summary>Invalidates Build</summary>
        protected virtual void _InvalidateBuild()
        {
	        // Setting _canBuild lets the next Build call rebuild from the current data.
	        _ClearCalculations();
	        _built = false;
	        _canBuild = true;
        }

        /// <summary>Clears calculation results.</summary>
        protected virtual void _ClearCalculations()
        {
	        _responsePrediction = null;
	        _modelParamsEntryTrainData = null;
	        _modelParamsCalcTrainData = null;
	        _experMatrix = null;
	        _fisherMatrix = null;
	        _errorsMatrix = null;
	        _modelParams = null;
	        // Cached estimates and statistics depend on the fitted parameters, so they are dropped
	        // with them.
	        _modelEstimates.Clear();
	        _modelStatistics.Clear();
        }

        /// <summary>Resets the model.</summary>
        /// <param name="trainDataCount">The train data count.</param>
        /// <param name="predictorsCount">The predictors count.</param>
        /// <param name="modelParamsCount">The model parameters count.</param>
        /// <exception cref="MathModelException"></exception>
        protected virtual void _Reset(int trainDataCount, int predictorsCount, int modelParamsCount)
        {
            // All arguments are validated before any field changes, so a rejected reset leaves the
            // previous data and counts intact.
            if (trainDataCount <= 0)
            {
                throw new MathModelException(
                    string.Format(Resources.Exception_InvalidTrainDataCount, trainDataCount));
            }
            if (predictorsCount < 0)
            {
                throw new MathModelException(
                    string.Format(Resources.Exception_InvalidPredictorsCount, predictorsCount));
            }
            if (modelParamsCount < 0)
            {
                throw new MathModelException(
                    string.Format(Resources.Exception_InvalidModelParamsCount, modelParamsCount));
            }

            _trainDataCount = trainDataCount;
            _predictorsCount = predictorsCount;
            // Counts are set before allocation. ResetModelParamsCount also rebuilds the identity
            // entry-to-calc map.
            ResetModelParamsCount(modelParamsCount);

            // Invalidation must come before the allocations below, because _ClearCalculations
            // nulls the model parameter data arrays and would discard them.
            _InvalidateBuild();
            _responseTrainData = new double?[trainDataCount];

            if (predictorsCount > 0)
            {
                _predictorsTrainData = new double?[predictorsCount, trainDataCount];
            }
            else
            {
                _predictorsTrainData = null;
            }

            if (modelParamsCount > 0)
            {
                _modelParamsEntryTrainData = new double?[modelParamsCount, trainDataCount];
                _modelParamsCalcTrainData = new double?[modelParamsCount, trainDataCount];
            }
            else
            {
                _modelParamsCalcTrainData = null;
                _modelParamsCalcTrainData = null;
            }
        }

        /// <summary>
        /// Determine if predictors are valid.
        /// @post data predictors are valid </summary>
        /// <param name="xPredictors">The predictors.</param>
        /// <param name="error">The error.</param>
        /// <returns><c>true</c> if given mathematical model predictors data is valid, <c>false</c> otherwise.</returns>
        protected virtual bool _PredictorsDataIsValid(double[] xPredictors, out string error)
        {
	        // Null predictors pass, which is the response-only case. Otherwise the length must
	        // equal PredictorsCount exactly.
	        if (xPredictors != null && xPredictors.GetLength(0) != _predictorsCount)
		    {
			    error = string.Format(Resources.Exception_InconsistentPredictorsData,
				    xPredictors.GetLength(0), _predictorsCount);
			    return false;
		    }

		    error = "";
		    return true;
        }

        /// <summary>Rebuilds the model.</summary>
        protected virtual void _Rebuild()
        {
            // Subclasses must override this to fit parameter values. The base version always
            // throws.
            throw new MathModelException(string.Format(Resources.Exception_VirtualMethodNotImplemented, GetType().Name, "_Rebuid"));
        }

        /// <summary>Prepares model parameters train data.</summary>
        /// <exception cref="MathModelException"></exception>
        protected virtual void _PrepareModelParamsData()
        {
            // Subclasses must override this to set _modelParamsEntryTrainData as [parameters x
            // data points]. The base version always throws.
            throw new MathModelException(
                string.Format(Resources.Exception_VirtualMethodNotImplemented,
                    GetType().Name, "_PrepareModelParamsData"));
        }

        /// <summary>Calculates model statistics.</summary>
        protected virtual void _RecalcModelStatistics()
        {
	        // An empty response yields cleared statistics instead of calling the statistics code.
	        if (_responseTrainData.GetLength(0) == 0)
	        {
		        _modelStatistics.Clear();
		        return;
	        }

            // Recalc model validation statistics
            _modelStatistics = Statistic.GetParametricModelStatistics(
                _responseTrainData, _responsePrediction, HasFreeCoeff(),
                _modelParamsCalcCount, _predictorsCount, _errorsMatrix);
        }

	    /// <summary>
	    /// Gets the prediction for a given set of predictors.
	    /// </summary>
	    /// <param name="xPredictors">The predictors.</param>
	    /// <param name="prediction">The calculated prediction.</param>
	    protected virtual void _GetPrediction(double[] xPredictors, out double prediction)
	    {
		    // Confidence level 0 is passed with calcEstimates false. The range outputs are
		    // discarded.
		    _GetPredictionAndEstimates(xPredictors, 0, false, out prediction, out double predictionMin, out double predictionMax, out double modelMin, out double modelMax);
	    }

        /// <summary>Gets prediction and estimates for a set of predictors using loaded model.</summary>
        /// <param name="xPredictors">The predictors.</param>
        /// <param name="confLevel">The confidence level.</param>
        /// <param name="calcEstimates">if set to <c>true</c> calculates the estimates.</param>
        /// <param name="prediction">The prediction.</param>
        /// <param name="predictionMin">The prediction min.</param>
        /// <param name="predictionMax">The prediction max.</param>
        /// <exception cref="MathModelException"></exception>
        /// <exception cref="MathModelException">Virtual method '{GetType().Name}.{_GetPredictionAndEstimates} not implemented,")</exception>
        protected virtual void _GetPredictionAndEstimates(double[] xPredictors, double confLevel, bool calcEstimates,
            out double prediction, out double predictionMin, out double predictionMax, out double modelMin, out double modelMax)
        {
            // Subclasses must override this. The base version always throws, so Predict and
            // Rebuild's prediction step also fail.
            throw new MathModelException(string.Format(Resources.Exception_VirtualMethodNotImplemented, GetType().Name, "_GetPredictionAndEstimates"));
        }

        #endregion

        // Auxiliar data structure for model params estimation

        /// <summary>
        /// Auxiliar structure to keep precalculated model estimates and thus
        /// speed-up the estimation process.
        /// </summary>
        protected struct ModelEstimate
        {
            public double confLevel;
            /// <summary>
            /// Computed from the unrounded level of the first request for this key.
            /// </summary>
            public double? tCritical;
            public double?[] modelParamsMinValue;
            public double?[] modelParamsMaxValue;
        }

	    /// <summary>
	    /// Auxiliar data structure for model paramters.
	    /// </summary>
	    protected struct ModelParameter
	    {
		    /// <summary>
		    /// A struct, so fields must be changed through the array element, not a copy.
		    /// </summary>
		    public string name;                   // Model parameter name (may appear in extra outputs)
		    public double? value;                 // Model parameter value
		    public double?[] covariation;         // Covariation vector of model parameter
		    public int entryIndex;                // Index of model parameter entry train data
		    /// <summary>
		    /// -1 marks a parameter removed for linear dependency.
		    /// </summary>
		    public int calcIndex;                 // Index of model parameter train data in calculations
	    }

    }
}
