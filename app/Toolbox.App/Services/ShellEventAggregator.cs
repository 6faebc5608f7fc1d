using System.ComponentModel.Composition;
using Prism.Events;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The program's one event aggregator. MEF creates it on the UI thread at start, so that its UIThread
    /// subscribers are called there.
    /// </summary>
    [Export(typeof(IEventAggregator))]
    public class ShellEventAggregator : EventAggregator
    {
    }
}
