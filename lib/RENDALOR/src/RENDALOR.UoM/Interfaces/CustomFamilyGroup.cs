using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces.CustomTransformation;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// A family group that adds user-defined families (and the transformations into them) to the families of
    /// another group; dropping it reverts them.
    /// </summary>
    public class CustomFamilyGroup : IFamilyGroup
    {
        private readonly IFamilyGroup _baseGroup;
        private readonly Func<IUnitFamily, bool> _familyFilter;
        private readonly List<ICustomFamily> _customFamilies = new List<ICustomFamily>();
        private readonly List<ITransformation> _transformations = new List<ITransformation>();

        public CustomFamilyGroup(IFamilyGroup baseGroup, Func<IUnitFamily, bool> familyFilter)
        {
            _baseGroup = baseGroup;
            _familyFilter = familyFilter ?? (_ => true);
        }

        public IUnitFamily Time => _baseGroup.Time;

        public IReadOnlyList<ICustomFamily> CustomFamilies => _customFamilies;

        public IReadOnlyList<ITransformation> Transformations => _transformations;

        public IUnitInfo Unit(string unit)
        {
            foreach (var family in _customFamilies)
            {
                if (family.Unit(unit, out var info))
                {
                    return info;
                }
            }

            return _baseGroup.Unit(unit);
        }

        public IUnitInfo Unit(string family, string unit)
        {
            var custom = _customFamilies.FirstOrDefault(f => f.Name == family);
            return custom != null && custom.Unit(unit, out var info) ? info : _baseGroup.Unit(family, unit);
        }

        public IUnitFamily FamilyByName(string name) => _customFamilies.FirstOrDefault(f => f.Name == name) ?? Filtered(_baseGroup.FamilyByName(name));

        public IUnitFamily FamilyByGuid(Guid identity) => _customFamilies.FirstOrDefault(f => f.Identity == identity) ?? Filtered(_baseGroup.FamilyByGuid(identity));

        public IUnitFamily FamilyByInvCode(string invCode) => _customFamilies.FirstOrDefault(f => f.InvCode == invCode) ?? Filtered(_baseGroup.FamilyByInvCode(invCode));

        public void AddCustomFamilies(IEnumerable<ICustomFamily> families)
        {
            foreach (var family in families.Where(f => f != null && !_customFamilies.Contains(f)))
            {
                _customFamilies.Add(family);
            }
        }

        public bool RemoveCustomFamily(ICustomFamily family) => _customFamilies.Remove(family);

        /// <summary>Sets the transformations into the custom families (replacing those of the same families when <paramref name="overwrite"/>).</summary>
        public void SetTransformations(IEnumerable<ITransformation> transformations, bool overwrite, bool addUsage)
        {
            foreach (var transformation in transformations.Where(t => t != null))
            {
                if (overwrite)
                {
                    _transformations.RemoveAll(t => t.From == transformation.From && t.To == transformation.To);
                }

                _transformations.Add(transformation);
                if (addUsage)
                {
                    AddCustomFamilies(new[] { transformation.To });
                }
            }
        }

        /// <summary>The families of the group the filter keeps, and the custom families.</summary>
        public IEnumerable<IUnitFamily> Families() => _customFamilies;

        private IUnitFamily Filtered(IUnitFamily family) => family != null && _familyFilter(family) ? family : null;
    }

    /// <summary>Custom families on any family group.</summary>
    public static class FamilyGroupExtensions
    {
        /// <summary>A group of the families of <paramref name="group"/> that <paramref name="filter"/> keeps, to which custom families are added.</summary>
        public static CustomFamilyGroup NewGroup(this IFamilyGroup group, Func<IUnitFamily, bool> filter) => new CustomFamilyGroup(group, filter);

        /// <summary>The custom families of the group (none for a group of fixed families).</summary>
        public static IEnumerable<IUnitFamily> Families(this IFamilyGroup group) =>
            group is CustomFamilyGroup custom ? custom.Families() : Enumerable.Empty<IUnitFamily>();

        public static bool RemoveCustomFamily(this IFamilyGroup group, ICustomFamily family) =>
            group is CustomFamilyGroup custom && custom.RemoveCustomFamily(family);

        /// <summary>Whether values of the unit are numbers on a continuous scale.</summary>
        public static bool IsContinuousData(this IUnitInfo unit) => unit != null && unit.Family is IRatioFamily;
    }
}
