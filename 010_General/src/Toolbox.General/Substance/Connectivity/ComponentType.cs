namespace Toolbox.General.Substance.Connectivity
{
    /// <summary>
    /// Connectivity search component type.
    /// </summary>
    public enum ComponentType
    {
        /// <summary>
        /// None value.
        /// Do not use this component.
        /// </summary>
        None,

        /// <summary>
        /// Do a search as a MainConstituent.
        /// </summary>
        Constituent,

        /// <summary>
        /// Do a search as an Additive.
        /// </summary>
        Aditive,

        /// <summary>
        /// Do a search as an Impurity.
        /// </summary>
        Impurity
    }
}
