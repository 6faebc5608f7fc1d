using System.ComponentModel;
using System.ComponentModel.Composition;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Whether the user works the program (the default flow) or a script does; the document tree's menus check it.
    /// </summary>
    [Export(typeof(IToolboxControlFlowService))]
    public class ControlFlowService : IToolboxControlFlowService
    {
        private ToolboxControlFlow _currentControlFlow = ToolboxControlFlow.Default;

        public event PropertyChangedEventHandler PropertyChanged;

        public ToolboxControlFlow CurrentControlFlow
        {
            get => _currentControlFlow;
            set
            {
                _currentControlFlow = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentControlFlow)));
            }
        }
    }
}
