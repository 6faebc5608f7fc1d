namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data
{
    /// <summary>
    /// Removes from a list the chemicals that have no data in a data matrix row (or below it).
    /// </summary>
    public class DeleteChemWithoutDataParameters : SessionListParameters
    {
        public DeleteChemWithoutDataParameters(int listId, int documentId, int producerId)
            : base(documentId, listId)
        {
            ProducerId = producerId;
        }

        public int ProducerId { get; }
    }

    /// <summary>
    /// Answer to <see cref="DeleteChemWithoutDataParameters"/>.
    /// </summary>
    public class DeleteChemWithoutDataResult : SessionBasicResult
    {
        public int RemovedChemicals { get; set; }
    }
}
