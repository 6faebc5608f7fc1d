/*
 * Names a QMRF by caption, version and content location.
 */
using System;

namespace Toolbox.General.Objects.Qsars
{
    public interface IToolboxQmrf
    {
        string Caption { get; }
        Version Version { get; }
        string ContentLocation { get; }
    }
}
