using System;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// A list of chemical parameters (descriptors) a gap filling can take its descriptors from.
    /// </summary>
    public class ChemicalParameterList
    {
        public Guid Guid { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// Gets a value indicating whether the parameters of the list were read.
        /// </summary>
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Reads the parameters of the list when first needed.
        /// </summary>
        public void LazyLoad() => IsLoaded = true;

        public override string ToString() => Caption;
    }

    /// <summary>
    /// The parameter list a state takes its descriptors from, and the parameter chosen in it.
    /// </summary>
    public class ChemicalParameterOption
    {
        public ChemicalParameterList ChemicalParameterList { get; set; }

        public int? ParameterNumber { get; set; }
    }

    /// <summary>
    /// A parameter list available to a gap filling list.
    /// </summary>
    public class AvailableParameterList
    {
        public AvailableParameterList(ChemicalParameterOption option)
        {
            ChemicalParameterOption = option;
        }

        public ChemicalParameterOption ChemicalParameterOption { get; }
    }

    /// <summary>
    /// The options of a descriptor taken from a parameter list.
    /// </summary>
    public interface IParameterUseOptions : IDataSourceUseOptions
    {
    }
}
