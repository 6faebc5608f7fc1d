namespace Toolbox.General.Substance.Storage
{
    /// <summary>
    /// Checks if a json object could be a substance.
    /// </summary>
    public interface ISimpleSubstanceChecker
    {
        /// <summary>
        /// Checks if the json object has any reference to a substance.
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public bool IsSubstance(string json);
    }
}
