using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// A descriptor (or the endpoint) whose values the client takes: with the descriptors they are made of.
    /// </summary>
    public class ClientDataSourceOptions : GfDataSourceOptions
    {
        public ClientDataSourceOptions(EnGfDataSourceType sourceType, string name, GfDataOptions dataOptions)
            : base(sourceType, name, dataOptions)
        {
            Descriptors.Add(new ClientDescriptorReference(Guid.Empty, name));
        }

        public List<ClientDescriptorReference> Descriptors { get; } = new List<ClientDescriptorReference>();
    }

    /// <summary>
    /// A descriptor a client data source is made of: its id (its calculator's) and name.
    /// </summary>
    public class ClientDescriptorReference
    {
        public ClientDescriptorReference(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public Guid Id { get; }

        public string Name { get; }
    }
}
