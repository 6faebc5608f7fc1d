/*
 * Carries everything one IUCLID search needs: the user, a cancellation token, target scope, where
 * to search, substance types, source names and requested IUCLID data fields. The parameterless
 * constructor only creates the IUCLIDData list, leaving the other lists null. The full constructor
 * chains to it, then copies every given sequence into a new list, substituting an empty list for
 * null, so those lists are never null afterwards.
 */
using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.SearchQuery.IUCLID.WEB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;


namespace Toolbox.General.IUCLID
{
    [Serializable]
    public class IUCLIDSearchParams
    {
        public Toolbox.General.User.ToolboxUser User;
        public CancellationToken CancellationToken;
        public List<IUCLIDTargetSearch> Scope;
        public List<IUCLIDEntitySearchIn> SearchIn;
        public List<SearchSubstanceType> SubstanceTypes;
        public List<string> Sources;
        /// <summary>
        /// Each entry pairs a field name with the text used to display it.
        /// </summary>
        public List<(string name, string display)> IUCLIDData;

        public IUCLIDSearchParams() 
        {
            IUCLIDData = new List<(string name, string display)>();
        }

        public IUCLIDSearchParams(
            CancellationToken token, 
            Toolbox.General.User.ToolboxUser user,
            IEnumerable<IUCLIDTargetSearch> scope, 
            IEnumerable<IUCLIDEntitySearchIn> searchIn,
            IEnumerable<SearchSubstanceType> substanceTypes,
            IEnumerable<string> sources = null) : this()
        {
            this.CancellationToken = token;
            // ToList copies the caller's sequence, so later changes to it do not reach these
            // parameters.
            this.Scope = scope?.ToList() ?? new List<IUCLIDTargetSearch>();
            this.SubstanceTypes = substanceTypes?.ToList() ?? new List<SearchSubstanceType>();
            this.SearchIn = searchIn?.ToList() ?? new List<IUCLIDEntitySearchIn>();
            this.Sources = sources?.ToList() ?? new List<string>();
            this.User = user;
        }
    }
}
