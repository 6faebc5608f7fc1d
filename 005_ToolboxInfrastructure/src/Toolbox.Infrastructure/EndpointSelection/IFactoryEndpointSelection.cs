/*
 * Creates endpoint selection dialogs, either for a given version or for the latest one.
 */
using System;

namespace Toolbox.Infrastructure.EndpointSelection
{
    public interface IFactoryEndpointSelection
    {
        IEndpointSelectionDialog Create(Version version);
        IEndpointSelectionDialog CreateLatest();
    }
}
