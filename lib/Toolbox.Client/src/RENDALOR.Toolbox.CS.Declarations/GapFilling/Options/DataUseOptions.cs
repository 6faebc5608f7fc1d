namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// What a descriptor of a gap filling is used as, by where its values come from.
    /// </summary>
    public enum DataUseOptions
    {
        /// <summary>Calculated on the client.</summary>
        Client,
        /// <summary>Data of an endpoint of the endpoint tree.</summary>
        EndpointView,
        /// <summary>Data of a chemical property.</summary>
        ChemPropertyData,
        /// <summary>The reference of a QMRF.</summary>
        QmrfReference
    }
}
