/*
 * Declares a single Activate call that takes an IResultProducer.
 */
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxEffectopediaService
    {
        void Activate(IResultProducer producer);
    }
    
}
