using System;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using Toolbox.Client.Declarations;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.SimpleReadAcross
{
    /// <summary>
    /// Predicts the target chemical's value in a data matrix row from the data of a chemical of its list (simple read-across).
    /// </summary>
    public class MakeSimpleReadAcrossAPIParameters : SessionListParameters
    {
        /// <param name="chemical">The chemical whose data are used, in its list.</param>
        /// <param name="producerId">The row of the data.</param>
        /// <param name="chemicalId">Id of the chemical whose data are used.</param>
        /// <param name="options">The data kept and the read-across options.</param>
        public MakeSimpleReadAcrossAPIParameters(IChemical chemical, int producerId, Guid chemicalId, GFStateEntryOptions options)
            : base(chemical.Document.Id, chemical.List.Id)
        {
            ProducerId = producerId;
            ChemicalId = chemicalId;
            Options = options;
        }

        public int ProducerId { get; }

        public Guid ChemicalId { get; }

        public GFStateEntryOptions Options { get; }
    }

    /// <summary>
    /// Answer to <see cref="MakeSimpleReadAcrossAPIParameters"/>.
    /// </summary>
    public class MakeSimpleReadAcrossAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the warning said to the user when the prediction was made with a reservation.
        /// </summary>
        public string WarningMessage { get; set; }

        /// <summary>
        /// Gets or sets the data id of the prediction made.
        /// </summary>
        public int PredictionId { get; set; }
    }
}
