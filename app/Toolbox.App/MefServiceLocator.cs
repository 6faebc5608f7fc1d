using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using CommonServiceLocator;

namespace Toolbox.App
{
    /// <summary>
    /// Answers <c>ServiceLocator.Current</c> from the program's MEF container.
    /// </summary>
    public class MefServiceLocator : ServiceLocatorImplBase
    {
        private readonly CompositionContainer container;

        public MefServiceLocator(CompositionContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// The one export of the contract (the base class reports none or several as an ActivationException).
        /// </summary>
        protected override object DoGetInstance(Type serviceType, string key)
        {
            return this.container.GetExports(serviceType, null, key).Single().Value;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return this.container.GetExports(serviceType, null, null).Select(export => export.Value).ToList();
        }
    }
}
