/*
 * Holds a substance's structure value of generic type T and an ordered list of compositions. One
 * composition is marked as the default and kept at the front of the list whenever it is set
 * through SetDefaultComposition, AddComposition with itIsDefault, the Composition setter or the
 * full constructor. The list is created on the first add, so the count properties return 0 rather
 * than failing while it is still null.
 */
using System;
using System.Collections.Generic;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.Id;

namespace Toolbox.General.Substance
{
    [Serializable]
    public abstract class AbstractSubstance<T, TK> : BaseSubstance
    {
        #region Fields

        /// <summary>
        /// Tracks which entry of _compositions is the default; ComponentsCount and the Composition
        /// property read from it alone.
        /// </summary>
        private Composition<AbstractSubstance<T, TK>, TK> _defaultComposition;
        protected List<Composition<AbstractSubstance<T, TK>, TK>> _compositions;
        private T _smiles;    

        #endregion

        #region Methods

        /// <summary>
        /// Indexes straight into the list, so it throws when no composition has been added yet (the
        /// list is still null) or when the index is out of range.
        /// </summary>
        public Composition<AbstractSubstance<T, TK>, TK> Compositions(int index)
        {
            return _compositions[index];
        }

        public void AddComposition(Composition<AbstractSubstance<T, TK>, TK> composition, bool itIsDefault)
        {
            // A default goes through SetDefaultComposition, which places it at index 0; other
            // entries are appended at the end.
            if (itIsDefault)
            {
                SetDefaultComposition(composition);
                return;
            }
            if (_compositions == null)
                _compositions = new List<Composition<AbstractSubstance<T, TK>, TK>>();
            _compositions.Add(composition);
        }

        public void ClearCompositions()
        {
            // Only the list is emptied and _defaultComposition is kept, so Composition may still
            // return the old default while CompositionCount is 0.
            if (_compositions != null)
                _compositions.Clear();
        }

        public int CompositionCount
        {
            get
            {
                int ret = 0;
                if (_compositions != null)
                    ret = _compositions.Count;
                return ret;
            }
        }

        protected void SetDefaultComposition(Composition<AbstractSubstance<T, TK>, TK> composition)
        {
            // A null default is ignored, leaving the previous default in place.
            if (composition == null) return;
            if (_compositions == null)
                _compositions = new List<Composition<AbstractSubstance<T, TK>, TK>>();
            // An entry already in the list stays where it is. Example: add A normally, then add B
            // as default, giving [B, A]; setting A as default afterwards leaves [B, A] and only
            // moves the default to A.
            if (_compositions.IndexOf(composition) < 0)
                _compositions.Insert(0, composition);
            _defaultComposition = composition;
        }

        #endregion

        #region Properties

        public int ComponentsCount
        {
            get
            {
                int ret = 0;
                if (Composition != null)
                    ret = Composition.ComponentsCount;
                return ret;
            }
        }

        public Composition<AbstractSubstance<T, TK>, TK> Composition
        {
            get { return _defaultComposition; }
            set { SetDefaultComposition(value); }
        }

        protected AbstractSubstance() :
            base(null)
        {
        }

        protected AbstractSubstance(T smiles) : base(null)
        {
            Smiles = smiles;
        }

        protected AbstractSubstance(long? cas, T smiles) : base(cas)
        {
            Smiles = smiles;
        }

        protected AbstractSubstance(T smiles, 
            Composition<AbstractSubstance<T, TK>, TK> composition,
            IDCollection idCollection) : base(null)
        {
            // Writes the field directly instead of going through the virtual Smiles setter that
            // the two constructors above use.
            _smiles = smiles;
            if (composition != null)
                SetDefaultComposition(composition);
            IdCollection = idCollection;
        }

        public virtual T Smiles
        {
            get { return _smiles; }
            protected set 
            {
                _smiles = value;
            }
        }

        #endregion
    }
}
