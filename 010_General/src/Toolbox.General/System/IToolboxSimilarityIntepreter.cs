using RENDALOR;
namespace Toolbox.General.System
{
    /// <summary>
    /// Interprets the similarity of two smiles.
    /// </summary>
    [ToolboxServerModule(true, false, "Similarity intepreter")]
    public interface IToolboxSimilarityIntepreter
    {
        /// <summary>
        /// Translates from xml TbOption string to TbOption instance.
        /// </summary>
        /// <param name="xmlObject">The xml object</param>
        /// <returns>TbOption instance </returns>
        object OptionsToObject(string xmlObject);

        /// <summary>
        /// Computes for two smiles.
        /// </summary>
        /// <param name="targetSmiles">The base smiles</param>
        /// <param name="otherSmiles">The compared smiles</param>
        /// <param name="xmloptions">The options to perform.</param>
        /// <param name="task">A sample task that can be providad to keep track of the task execution</param>
        /// <returns></returns>
        double? CalculateSimilarity(string targetSmiles, string otherSmiles, string xmloptions, ITaskControl task);

        
        /// <summary>
        /// Computes for two smiles.
        /// </summary>
        /// <param name="otherSmiles">The smiles</param>
        /// <param name="options">The options to build teh query structure.</param>
        /// <param name="task">A sample task that can be providad to keep track of the task execution</param>
        /// <returns></returns>
        double? CalculateSimilarity(string otherSmiles, object options, ITaskControl task);


        /// <summary>
        /// Performs an screening based on limits established by the options.
        /// Given an smiles, if that smiles is under the similarity threshold it returns false,
        /// true otherwise.
        /// </summary>
        /// <param name="otherSmiles">The smiles</param>
        /// <param name="options">The options to build teh query structure.</param>
        /// <param name="task">A sample task that can be providad to keep track of the task execution</param>
        /// <returns></returns>
        bool SatisfySimilarity(string otherSmiles, object options, ITaskControl task);
    }
}
