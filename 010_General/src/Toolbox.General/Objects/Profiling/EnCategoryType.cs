using System;

namespace Toolbox.General.Objects.Profiling
{
    /// <summary>
    /// CtPredefined is 0, so an uninitialized field reads as predefined, not CtUnknown.
    /// </summary>
    [Serializable]
    public enum EnCategoryType
    {
        /// <summary>
        /// Predefined profiler. Representing a group of predefined categories without any hierarchy or any specific functionality.
        /// </summary>
        CtPredefined = 0,
        /// <summary>
        /// Gives alerts for a specific mechanism. This can be chemical reaction mechanism, for sure it is docking classes.
        /// But it gives no info about the predefined chemical categories to which the chemical structure belongs.
        /// Similarity Profilers are also of this type.
        /// </summary>
        CtMechanistic = 1,
        /// <summary>
        /// Gives one or zero or maybe more alerts, which identify predefined categories, to which the chemical structure belong.
        /// E.g. Refrigerants, antifoams, etc.
        /// </summary>
        CtEmpiric = 2,
        /// <summary>
        /// User added predefined categories.
        /// </summary>
        CtCustom = 3,
        /// <summary>
        /// The categories are based on toxicological knowledge, but do not carry any information about specific mechanisms.
        /// </summary>
        CtToxicological = 4,
        /// <summary>
        /// Predefined endpoints, which have default data. 
        /// </summary>
        CtEndpointSpecific = 5,
        CtExperimentalData = 6,
        /// <summary>
        /// Set at 100, clear of the 0 to 6 range, so members added after CtExperimentalData do not
        /// shift it.
        /// </summary>
        CtUnknown = 100
    }
}
