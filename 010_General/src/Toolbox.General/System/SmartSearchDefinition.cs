/*
 * Describes a substructure search by one or more pattern strings plus match flags; both public
 * constructors copy the patterns into a new list and default to a non-exact match with Any set.
 */
using System.Collections.Generic;

namespace Toolbox.General.System
{
    public class SmartSearchDefinition
    {
        private SmartSearchDefinition()
        {
            ExactMatch = false;
            ExactConnectivityMatch = false;
            Any = true;
        }

        public SmartSearchDefinition(string smart) : this()
        {
            Smarts = new List<string> { smart };
        }

        public SmartSearchDefinition(IEnumerable<string> smart) : this()
        {
            Smarts = new List<string>(smart);
        }

        public IReadOnlyList<string> Smarts { get; private set; }

        public bool ExactMatch { get; set; }

        public bool ExactConnectivityMatch { get; set; }

        public bool Any { get; set; }
    }
}
