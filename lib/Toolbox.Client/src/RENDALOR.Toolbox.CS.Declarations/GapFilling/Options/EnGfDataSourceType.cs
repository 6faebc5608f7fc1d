namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// Where the values of a descriptor of a gap filling come from.
    /// </summary>
    public enum EnGfDataSourceType
    {
        /// <summary>A calculated descriptor (a calculator) or endpoint data.</summary>
        Descriptor,
        /// <summary>A query of the endpoint tree.</summary>
        Query,
        /// <summary>A file.</summary>
        File
    }
}
