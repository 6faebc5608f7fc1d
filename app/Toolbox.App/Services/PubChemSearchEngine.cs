using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using Toolbox.Infrastructure.Extensibility;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Opens in the system browser PubChem's search page for the query: a chemical's name, CAS number or SMILES, a species,
    /// or the text of a row.
    /// </summary>
    [Export(typeof(IOnlineSearchEngine))]
    [ExportMetadata(nameof(IOnlineSearchEngineMetadata.Capabilities), SearchEngineCapabilities.ChemicalName, IsMultiple = true)]
    [ExportMetadata(nameof(IOnlineSearchEngineMetadata.Capabilities), SearchEngineCapabilities.CAS, IsMultiple = true)]
    [ExportMetadata(nameof(IOnlineSearchEngineMetadata.Capabilities), SearchEngineCapabilities.SMILES, IsMultiple = true)]
    [ExportMetadata(nameof(IOnlineSearchEngineMetadata.Capabilities), SearchEngineCapabilities.Species, IsMultiple = true)]
    [ExportMetadata(nameof(IOnlineSearchEngineMetadata.Capabilities), SearchEngineCapabilities.Text, IsMultiple = true)]
    public class PubChemSearchEngine : IOnlineSearchEngine
    {
        /// <summary>
        /// Gets the name the search menus show.
        /// </summary>
        public string Name => "PubChem";

        /// <summary>
        /// Gets the place of the engine among the search menus' engines.
        /// </summary>
        public int Order => 0;

        public void Search(string query, SearchEngineCapabilities searchWhat = SearchEngineCapabilities.Anything)
        {
            Process.Start(new ProcessStartInfo("https://pubchem.ncbi.nlm.nih.gov/#query=" + Uri.EscapeDataString(query)) { UseShellExecute = true });
        }
    }
}
