using System;

namespace Toolbox.Client.Declarations.GapFilling.Services
{
    /// <summary>
    /// The kinds of stores the data sources of a gap filling come from.
    /// </summary>
    [Flags]
    public enum EnDataSourceStoreKind
    {
        DataSource = 1,
        Designation = 2,
        QmrfData = 4,
        ChemProp = 8
    }
}
