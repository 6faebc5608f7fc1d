using Prism.Events;

namespace Toolbox.Infrastructure.Events
{
    /// <summary>
    /// A module asks the shell to run a command (by name), e.g. to redraw the visualisation
    /// </summary>
    public class CommandExecutionTriggeredEvent : PubSubEvent<ToolboxCommandArgs>
    {
    }

    /// <summary>
    /// The command asked for by <see cref="CommandExecutionTriggeredEvent"/>
    /// </summary>
    public class ToolboxCommandArgs
    {
        public ToolboxCommandArgs(string commandName)
        {
            CommandName = commandName;
        }

        public string CommandName { get; }
    }
}
