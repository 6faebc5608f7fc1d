/*
 * About text of a toolbox object: name, description, donator, disclaimer, authors, URL, help file
 * and extra text pairs.
 */
using System.Collections.Generic;

namespace Toolbox.General.Objects
{
    public interface ITbObjectAbout
    {
        string Name { get; }
        string Description { get; }
        string Donator { get; }
        string Disclaimer { get; }
        string Authors { get; }
        string Url { get; }
        IReadOnlyList<AboutTextPair> AdditionalInfo { get; }
        string HelpFile { get; }
    }
}
