/*
 * Holds a chemical's names: one primary name, one systematic name and a synonym set that is
 * created only when the first synonym is added. Copying from another name set overwrites the two
 * single names but merges its synonyms into any already present. AllNames feeds Equals, which
 * treats two collections as equal when they yield the same number of names and every name of the
 * other occurs here, whichever slot holds it. Filter normalises the names through ChemNameHelper
 * and makes the synonym set case-insensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.ChemId
{
    /// <summary>
    /// A simple implementation of <see cref="IChemicalNames"/>.
    /// </summary>
    [Serializable]
    public class NamesCollection: IChemicalNames, IEquatable<IChemicalNames>
    {
        #region Fields

        private string _chemicalName;
        private string _iupacName;
        private HashSet<string> _synonims;

        #endregion

        /// <summary>
        /// Resets the names to empty rather than null, and AllNames skips both alike. The synonym
        /// set, if any, is kept as the same instance and emptied, so a set handed out through
        /// AllSynonims is emptied too.
        /// </summary>
        public void Clear()
        {
            _chemicalName = string.Empty;
            _iupacName = string.Empty;
            _synonims?.Clear();
        }

        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public NamesCollection()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public NamesCollection(NamesCollection other)
        {
            _chemicalName = other.ChemicalName;
            _iupacName = other.IupacName;
            AddSynonims(other.Synonims);
        }

        #endregion

        /// <summary>
        /// Synonyms are merged, not replaced, so calling this on a filled instance leaves the union
        /// of both synonym sets; SetNames behaves the same way.
        /// </summary>
        public void CopyFrom(IChemicalNames other)
        {
            _chemicalName = other.ChemicalName;
            _iupacName = other.IupacName;
            AddSynonims(other.Synonims);
        }

        public void SetNames(IChemicalNames namecol)
        {
            _chemicalName = namecol.ChemicalName;
            _iupacName = namecol.IupacName;
            AddSynonims(namecol.Synonims);
        }

        #region IChemicalNames members

        /// <summary>
        /// The primary chemical name.
        /// </summary>
        public string ChemicalName
        {
            get { return _chemicalName; }
            set { _chemicalName = value; }
        }
        /// <summary>
        /// The systematic name.
        /// </summary>
        public string IupacName
        {
            get { return _iupacName; }
            set { _iupacName = value; }
        }
        /// <summary>
        /// A collection of alternative names.
        /// </summary>
        public HashSet<string> AllSynonims
        {
            get { return _synonims; }
            set { _synonims = value; }
        }

        /// <inheritdoc />
        public IEnumerable<string> Synonims
        {
            get
            {
                foreach (string syn in _synonims ?? Enumerable.Empty<string>())
                    yield return syn;
            }
        }

        /// <inheritdoc />
        public IEnumerable<string> AllNames
        {
            get
            {
                if (!string.IsNullOrEmpty(ChemicalName))
                    yield return ChemicalName;
                if (!string.IsNullOrEmpty(IupacName))
                    yield return IupacName;
                foreach (string syn in _synonims ?? Enumerable.Empty<string>())
                    yield return syn;
            }
        }

        /// <inheritdoc></inheritdoc>
        public bool Equals(IChemicalNames other)
        {
            // Both the count and the name test use ==, so matching is case-sensitive. Example:
            // this has ChemicalName "X" and synonym "Y", the other has IupacName "Y" and synonym
            // "X"; both yield two names and each is found, so the result is true.
            if (other == null || AllNames.Count() != other.AllNames.Count())
                return false;
            return other.AllNames.All(name => AllNames.Any(x => x == name));
        }

        /// <summary>
        /// Adds a synonym to the collection.
        /// </summary>
        /// <param name="aSynonim">The new synonym.</param>
        public void AddSynonim(string aSynonim)
        {
            // A set created here uses the default case-sensitive comparer; only Filter replaces it
            // with a case-insensitive one.
            if (_synonims == null)
                _synonims = new HashSet<string>();
            _synonims.Add(aSynonim);
        }

        public void AddSynonims(IEnumerable<string> synonims)
        {
            if (synonims == null) return;
            // Materialises the input once, so the emptiness check and the loop do not enumerate a
            // lazy sequence twice; an empty input leaves a null set null.
            var toAdd = synonims as string[] ?? synonims.ToArray();
            if (!toAdd.Any()) return;
            if (_synonims == null)
                _synonims = new HashSet<string>();
            foreach (var newSynonim in toAdd)
            {
                _synonims.Add(newSynonim);
            }
        }

        public void Filter(string listSeparator)
        {
            if (!string.IsNullOrWhiteSpace(ChemicalName))
            {
                // The first filtered piece becomes the primary name, or null if the helper yields
                // none; the other pieces are moved into the synonyms, which are filtered again
                // below.
                var names = Helper.ChemNameHelper.FilterChemName(ChemicalName, listSeparator).ToList();
                ChemicalName = names.FirstOrDefault();
                //remaining can be added as synonims
                for (var i = 1; i < names.Count; i++)
                    AddSynonim(names[i]);
            }

            if (_synonims != null)
            {
                var newSs = Helper.ChemNameHelper.FilterChemNames(_synonims, listSeparator);
                // The rebuilt set compares case-insensitively, so synonyms differing only in case
                // collapse into one, and the Remove below drops the primary name in any casing.
                _synonims =new HashSet<string>(newSs, StringComparer.InvariantCultureIgnoreCase);
                if (!string.IsNullOrWhiteSpace(ChemicalName))
                    _synonims.Remove(ChemicalName);
            }
        }

        #endregion
    }
}
