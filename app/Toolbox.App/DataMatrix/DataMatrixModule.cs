/*
 * Places the imported data matrix control as the content of the shell window's main area; Prism
 * loads the module named IntegrationModule before this one.
 */
using System.ComponentModel.Composition;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Toolbox.App.Shell;
using Toolbox.Infrastructure;

namespace Toolbox.App.DataMatrix
{
    /// <summary>
    /// Puts the data matrix into the shell's main area.
    /// </summary>
    [Module(ModuleName = "DataMatrixModule")]
    [ModuleExport(typeof(DataMatrixModule), DependsOnModuleNames = new[] { "IntegrationModule" })]
    public class DataMatrixModule : ToolboxModule
    {
        [Import]
        public IShell Shell { get; set; }

        [Import]
        public IMainDataMatrix DataMatrix { get; set; }

        // The imported shell must be a ShellWindow; any other IShell makes this cast throw.
        public override void InitializeOverride()
        {
            ((ShellWindow)Shell).MainArea.Content = DataMatrix;
        }
    }
}
