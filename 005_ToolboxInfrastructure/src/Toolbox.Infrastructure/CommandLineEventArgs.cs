/*
 * Event data pairing one argument string with a CommandType value; both stay settable after
 * construction.
 */
using Toolbox.Infrastructure.Services;
using System;

namespace Toolbox.Infrastructure
{
    public class CommandLineEventArgs : EventArgs
    {
        public string Arg { get; set; }

        public CommandType CommandType { get; set; }

        public CommandLineEventArgs(string arg, CommandType commandType)
        {
            Arg = arg;
            CommandType = commandType;
        }
    }
}
