using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;

namespace Toolbox.Client.Declarations.GapFilling.Services
{
    /// <summary>
    /// The options to take the data of a data source with.
    /// </summary>
    public static class ClientDataSourceDescriptorMapper
    {
        public static GfDataSourceOptions Map(KeyValuePair<GfDataSourceInfo, GfDataSourceOptions> source) =>
            source.Value ?? Map(source.Key);

        public static GfDataSourceOptions Map(GfDataSourceInfo source) =>
            new GfDataSourceOptions(EnGfDataSourceType.Descriptor, source.Caption, new GfDataOptions());
    }
}
