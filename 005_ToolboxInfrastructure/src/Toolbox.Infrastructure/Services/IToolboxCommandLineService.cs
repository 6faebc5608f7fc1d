/*
 * Stores command-line arguments as string key/value pairs, read by TryGetCommand, written by
 * SetCommand and listed by ActiveArguments. CommandReceived carries CommandLineEventArgs.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxCommandLineService
    {
        bool TryGetCommand(string key, out string value);
        void SetCommand(string key, string value);
        IEnumerable<KeyValuePair<string, string>> ActiveArguments { get; }
        void PushImmediate(string arg, CommandType commandType);
        event EventHandler<CommandLineEventArgs> CommandReceived;
    }
    
}
