/*
 * Holds the optional training and test set counts of a model as nullable integers, where null
 * means the count was not supplied. A parameterless constructor starts with all counts null, a
 * copy constructor takes values from another IToolboxModelStatistics, and Clear resets every count
 * so an instance can be reused; derived statistics classes extend Clear through its virtual
 * override.
 */
using System;
using Toolbox.General.Objects.Qsars;

namespace Toolbox.General.Statistics
{
    [Serializable()]
    public class ToolboxModelStatistics : Objects.Qsars.IToolboxModelStatistics
    {
      
        private int? _testSetCount;
        private int? _proprietaryTestSetCount;
        private int? _testSetDataCount;

        private int? _trainingSetCount;
        private int? _proprietaryTrainingSetCount;
        private int? _trainingSetDataCount;


        public ToolboxModelStatistics() { }

        /// <summary>
        /// A null other is accepted: each ?. read yields null, so the result equals a freshly
        /// constructed instance.
        /// </summary>
        public ToolboxModelStatistics(IToolboxModelStatistics other)
        {
            this.TrainingSetCount = other?.TrainingSetCount;
            this.TrainingSetDataCount = other?.TrainingSetDataCount;
            this.TestSetCount = other?.TestSetCount;
            this.TestSetDataCount = other?.TestSetDataCount;
            
        }
      
        public int? TrainingSetCount
        {
            get => _trainingSetCount;
            set => _trainingSetCount = value;
        }
        public int? ProprietaryTrainingSetCount
        {
            get => _proprietaryTrainingSetCount;
            set => _proprietaryTrainingSetCount = value;
        }

        public int? TrainingSetDataCount
        {
            get => _trainingSetDataCount;
            set => _trainingSetDataCount = value;
        }
        public int? TestSetCount
        {
            get => _testSetCount;
            set => _testSetCount = value;
        }

        public int? ProprietaryTestSetCount {
            get=>_proprietaryTestSetCount;
            set=>_proprietaryTestSetCount = value;
        }

        public int? TestSetDataCount
        {
            get => _testSetDataCount;
            set => _testSetDataCount = value;
        }

        /// <summary>
        /// Virtual so that derived classes can reset their own values after calling this base
        /// reset.
        /// </summary>
        public virtual void Clear()
        {
            TrainingSetCount = null;
            ProprietaryTrainingSetCount = null;
            TrainingSetDataCount = null;
            TestSetCount = null;
            ProprietaryTestSetCount = null;
            TestSetDataCount = null;
        }

    }
}
