using System;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Qsars
{
    /// <summary>
    /// Predicts the value of a chemical by a QSAR.
    /// </summary>
    public class PredictByQsarApiParameters : SessionBasicParameters
    {
        public PredictByQsarApiParameters(TaskChem chemical, Guid qsarGuid)
        {
            Chemical = chemical;
            QsarGuid = qsarGuid;
        }

        public TaskChem Chemical { get; }

        public Guid QsarGuid { get; }
    }

    /// <summary>
    /// Answer to <see cref="PredictByQsarApiParameters"/>.
    /// </summary>
    public class PredictByQsarApiResult : SessionBasicResult
    {
        public IPredictionDataPoint PredictionDataPoint { get; set; }
    }
}
