/*
 * Kinds of query a search engine accepts; Anything is Search's default argument.
 */
namespace Toolbox.Infrastructure.Extensibility
{
    public enum SearchEngineCapabilities
    {
        ChemicalName,
        Publication,
        Anything,
        SMILES,
        Species,
        CAS,
        Text
    }
}
