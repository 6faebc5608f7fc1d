using System;
using RENDALOR.Toolbox.CS.Declarations.Target;

namespace Toolbox.Client.Declarations.Report
{
    /// <summary>
    /// A prediction (data point) of a chemical of the session.
    /// </summary>
    [Serializable]
    public class PredictionRef
    {
        public PredictionRef(int id, ChemicalId chemical)
        {
            Id = id;
            Chemical = chemical;
        }

        public int Id { get; }

        public ChemicalId Chemical { get; }
    }
}
