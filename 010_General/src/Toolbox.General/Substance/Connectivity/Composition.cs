using RENDALOR.UoM.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Toolbox.General.Data;
using Toolbox.General.IUCLID.Id;

namespace Toolbox.General.Substance.Connectivity
{
    /// <summary>
    /// Composition of a <see cref="BaseSubstance"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TK">Unit <see cref="IUnitInfo"/> type of Impurity</typeparam>
    [Serializable()]
    public class Composition<T, TK> : BaseComposition, IIUCLIDIds where T : BaseSubstance
    {
        /// <summary>
        /// Keeps the unit with its original type. The base Units text is set only when TK is an
        /// IUnitInfo or a string; otherwise it stays empty.
        /// </summary>
        protected readonly TK TypedUnit;
        protected Dictionary<ComponentType, List<CompositionRecord<T, TK>>> _components;

        /// <summary>
        /// IUCLID id. Only available for substances parsed from an IUCLID dump
        /// </summary>
        private IUCLIDIds _ids;
        public int? Id { get; set; }


        public Composition(TK units, float? degreeOfPurityMin, float? degreeOfPurityMax, IReadOnlyDictionary<ComponentType, List<CompositionRecord<T, TK>>> components) :
            base(degreeOfPurityMin, degreeOfPurityMax, string.Empty)
        {
            TypedUnit = units;
            switch (units)
            {
                case IUnitInfo iinfo:
                    this.Units = iinfo.Unit;
                    break;
                case string unitsString:
                    this.Units = unitsString;
                    break;
                default:
                    break;
            }
            // Only the outer dictionary is new. The lists are the caller's own, so AddComponent on
            // an existing type also grows the caller's list.
            _components = components != null ? components.ToDictionary(k => k.Key, v => v.Value) : null;
        }

        /// <summary>
        /// This constructor and the parameterless one leave _components null. Every reader treats
        /// null as an empty composition.
        /// </summary>
        public Composition(IQuantitativeRange composition) : base(composition) { }

        public Composition() { }

        /// <summary>
        /// A collection of all components. <see cref="ComponentType"/>
        /// </summary>
        public IReadOnlyDictionary<ComponentType, IReadOnlyList<CompositionRecord<T, TK>>> Components
        {
            get
            {
                if (_components != null)
                {
                    // A new dictionary is returned on each call, but its values are the live
                    // internal lists, cast to read-only rather than copied.
                    return _components.ToDictionary(k => k.Key, y => (IReadOnlyList<CompositionRecord<T, TK>>)y.Value);
                }
                else
                {
                    return new Dictionary<ComponentType, IReadOnlyList<CompositionRecord<T, TK>>>();
                }

            }
        }

        /// <summary>
        /// All components of the composition
        /// </summary>
        public IEnumerable<CompositionRecord<T, TK>> AllComponents
        {
            get
            {

                // Only these four types are yielded, in this order. ComponentsWithType walks every
                // key in the dictionary instead.
                foreach (var constituent in Constituents)
                    yield return constituent;
                foreach (var additive in Additives)
                    yield return additive;
                foreach (var impurity in Impurities)
                    yield return impurity;
                foreach (var undefined in Undefined)
                    yield return undefined;
            }
        }

        /// <summary>
        /// The compositions Constituents <see cref="Composition{T,TK}.ComponentsByType(ComponentType)"/>
        /// </summary>
        /// <returns></returns>
        public IReadOnlyList<CompositionRecord<T, TK>> Constituents => ComponentsByType(ComponentType.Constituent);
        /// <summary>
        /// The <see cref="Composition{T,TK}"/> Impurities<see cref="Composition{T,TK}.ComponentsByType(ComponentType)"/>
        /// </summary>
        /// <returns></returns>
        public IReadOnlyList<CompositionRecord<T, TK>> Impurities => ComponentsByType(ComponentType.Impurity);
        /// <summary>
        /// The <see cref="Composition{T,TK}"/> Additives<see cref="Composition{T,TK}.ComponentsByType(ComponentType)"/>
        /// </summary>
        /// <returns></returns>
        public IReadOnlyList<CompositionRecord<T, TK>> Additives => ComponentsByType(ComponentType.Aditive);

        public IReadOnlyList<CompositionRecord<T, TK>> Undefined => ComponentsByType(ComponentType.None);

        /// <summary>
        /// All <see cref="ComponentType"/>s to which the components belong to.
        /// </summary>
        public IEnumerable<(CompositionRecord<T, TK> Component, ComponentType Type)> ComponentsWithType
        {
            get
            {
                // Order follows dictionary enumeration, not the fixed order used by AllComponents.
                foreach (var pair in Components)
                {
                    foreach (var comp in pair.Value)
                    {
                        yield return (comp, pair.Key);
                    }
                }
            }
        }

        public int ComponentsCount => _components?.Sum(x => x.Value.Count) ?? 0;

        public TK Unit => TypedUnit;

        /// <summary>
        /// Referes to public substances listed by the IUCLID6 databse of ECHA ("Deposited public substances")
        /// These ids are only available for substances, which were 
        /// </summary>
        public IEnumerable<IIUCLIDIdPath> IUCLIDId => _ids?.IUCLIDId ?? Enumerable.Empty<IIUCLIDIdPath>();

        /// <summary>
        /// Adds a component of any <see cref="ComponentType"/>
        /// </summary>
        /// <param name="cType"></param>
        /// <param name="component"></param>
        public void AddComponent(ComponentType cType, CompositionRecord<T, TK> component)
        {
            if (_components == null)
            {
                this._components = new Dictionary<ComponentType, List<CompositionRecord<T, TK>>>();
            }
            // The list for a type is created on first use. Records are not checked for duplicates,
            // so the same one can be added twice.
            if (!_components.TryGetValue(cType, out var cField))
            {
                cField = new List<CompositionRecord<T, TK>>();
                _components.Add(cType, cField);
            }
            cField.Add(component);
        }
        /// <summary>
        /// Adds a Constituent
        /// </summary>
        /// <param name="constituent"></param>
        public void AddConstituent(CompositionRecord<T, TK> constituent)
        {
            AddComponent(ComponentType.Constituent, constituent);
        }

        /// <summary>
        /// Adds a <see cref="ComponentType.None"/> to the composition
        /// </summary>
        /// <param name="constituent"></param>
        public void AddUndefined(CompositionRecord<T, TK> constituent)
        {
            AddComponent(ComponentType.None, constituent);
        }

        /// <summary>
        /// Adds a Impurity
        /// </summary>
        /// <param name="impurity"></param>
        public void AddImpurity(CompositionRecord<T, TK> impurity)
        {
            AddComponent(ComponentType.Impurity, impurity);
        }

        /// <summary>
        /// Adds an aditive
        /// </summary>
        /// <param name="additive"></param>
        public void AddAdditive(CompositionRecord<T, TK> additive)
        {
            AddComponent(ComponentType.Aditive, additive);
        }

        /// <summary>
        /// Gets the Components By Type
        /// </summary>
        /// <param name="cType"></param>
        /// <returns></returns>
        public IReadOnlyList<CompositionRecord<T, TK>> ComponentsByType(ComponentType cType)
        {
            // Returns the internal list itself when present. A missing type gets a fresh empty
            // list that is not stored.
            if (_components != null && _components.TryGetValue(cType, out List<CompositionRecord<T, TK>> composition))
            {
                return composition;
            }
            return new List<CompositionRecord<T, TK>>();
        }

        /// <summary>
        /// <see cref="BaseSubstance.FillKeyData(StringBuilder, Func{BaseSubstance, string})"/>
        /// </summary>
        /// <param name="sBuilder"></param>
        /// <param name="structKeySelector"></param>
        public override void FillData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
        {
            // Sections are appended in a fixed order (additives, impurities, constituents,
            // undefined), which differs from AllComponents. Changing the order changes the
            // produced key text.
            base.FillData(sBuilder, structKeySelector);
            FillFullDataOfComposition(sBuilder, structKeySelector, nameof(Additives), this.Additives);
            FillFullDataOfComposition(sBuilder, structKeySelector, nameof(Impurities), this.Impurities);
            FillFullDataOfComposition(sBuilder, structKeySelector, nameof(Constituents), this.Constituents);
            FillFullDataOfComposition(sBuilder, structKeySelector, nameof(Undefined), this.Undefined);
        }

        private void FillFullDataOfComposition(StringBuilder sbuilder, Func<BaseSubstance, string> structKeySelector, string compositionName, IEnumerable<CompositionRecord<T, TK>> composition)
        {
            // FillData passes only nameof values, so this never throws from there.
            if (string.IsNullOrEmpty(compositionName))
            {
                throw new ArgumentException("message", nameof(compositionName));
            }

            // An empty section still writes its name but no count. This keeps "no impurities"
            // distinct from any non-empty section.
            if (composition == null || !composition.Any())
            {
                sbuilder.Append(compositionName);
                return;
            }
            // Records are sorted by CAS value, then by structure key, then by substance type, so
            // the text does not depend on insertion order. Records added as B, A give the same
            // output as A, B.
            var key = composition.OrderBy(x => x.Component.Cas.Value).ThenBy(x => structKeySelector(x.Component)).ThenBy(x=> (int)x.Component.SubstanceTypeTB).ToList();
            sbuilder.Append(compositionName);
            // The count follows the name directly, e.g. "Impurities2", and then comes each
            // record's data.
            sbuilder.Append(key.Count);
            foreach (var item in key)
            {
                item.FillFullData(sbuilder, structKeySelector);
            }
        }

        public void AddIUCLIDId(IIUCLIDIdPath id)
        {
            // Created lazily; until an id is added, IUCLIDId returns an empty sequence.
            if (_ids == null)
            {
                _ids = new IUCLIDIds();
               
            }
            _ids.AddIUCLIDId(id);
        }
    }
}
