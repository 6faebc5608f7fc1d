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

        protected override object DoGetInstance(Type serviceType, string key)
        {
            var exports = this.container.GetExports(serviceType, null, key).ToList();
            if (exports.Count == 0)
                throw new ActivationException(FormatActivationExceptionMessage(new InvalidOperationException("No part exports it."), serviceType, key));

            return exports.Single().Value;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return this.container.GetExports(serviceType, null, null).Select(export => export.Value).ToList();
        }
    }
}
