/*
 * Holds the fixed string keys under which substance components, compositions and general chemical
 * data are written to and read from dictionaries. Being const, each value is copied into calling
 * assemblies at build time, so changing one needs those callers rebuilt, and data stored under the
 * old key is no longer found.
 */
namespace Toolbox.General.Substance.Storage
{
    /// <summary>
    /// Parameters for serializing and deserializing Substance instances.
    /// Values which are used as keys in dictionaries.
    /// </summary>
    public static class SubstanceSerializationConsts
    {
        #region ============== Component properties ==============
        /// <summary>
        /// Min, max and typical each get a value key and a qualifier key; only the typical value
        /// has its own unit key, the range using ComponentUnit.
        /// </summary>
        public const string ComponentMinValue = "min_value";
        public const string ComponentMinQalifier = "min_qualifier";
        public const string ComponentMaxValue = "max_value";
        public const string ComponentMaxQualifier = "max_qualifier";
        /// <summary>
        /// Same string as CompositionUnit, so a single dictionary cannot hold both as separate
        /// entries.
        /// </summary>
        public const string ComponentUnit = "unit";
        public const string ComponentTypicalValue = "typical_value";
        public const string ComponentTypicalQualifier = "typical_qualifier";
        public const string ComponentTypicalUnit = "typical_unit";
        public const string ComponentSubstance = "substance";
        #endregion
        #region ============== Composition properties ==============
        public const string Composition = "composition";
        public const string CompositionList = "compositions";
        public const string CompositionMax = "max";
        public const string CompositionMin = "min";
        public const string CompositionUnit = "unit";
        public const string CompositionConstituents = "constituents";
        public const string CompositionAditivies = "additives";
        public const string CompositionImpurities = "impurities";
        #endregion
        #region ============== General properties ==============
        public const string ChemicalNames = "chemical_names";
        public const string ChemicalNamesName = "name";
        public const string ChemicalNamesIupac = "iupac_name";
        public const string ChemicalNamesSynonims = "synonyms";
        public const string ChemicalIds = "identifiers";
        public const string ChemicalIdsNumerical = "numerical";
        public const string ChemicalIdsTextual = "textual";
        public const string ChemicalIdsId = "id";
        public const string ChemicalIdsValue = "value";
        public const string SubstanceId = "substance_id";
        public const string SubstanceSmiles = "smiles";
        public const string SubstanceType = "substance_type";
        #endregion
    }
}
