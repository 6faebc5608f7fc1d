namespace Toolbox.Client.Declarations.Interfaces
{
    /// <summary>
    /// The selected document, list, result producer and chemical.
    /// </summary>
    public interface IUiState
    {
        IDocument Document { get; }

        IChemicalList List { get; }

        IResultProducer ResultProducer { get; }

        IChemical Chemical { get; }
    }
}
