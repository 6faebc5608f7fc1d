/*
 * Two kinds of command: Generic or Script.
 */
namespace Toolbox.Infrastructure.Services
{
    public enum CommandType
    {
        Generic, Script
    }
}
