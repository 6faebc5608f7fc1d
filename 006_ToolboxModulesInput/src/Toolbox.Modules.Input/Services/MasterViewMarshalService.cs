using Toolbox.Infrastructure.Services;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;

namespace Toolbox.Modules.Input.Services
{
    [Export(typeof(IMasterViewMarshalService))]
    public class MasterViewMarshalService : IMasterViewMarshalService, IMasterViewOptionHost
    {
        private CompositionContainer _container;

        #region Properties
        ///<summary>
        /// Gets or sets a reference to the MEF container
        ///</summary>
        [Import]
        public CompositionContainer Container { get => _container; set => _container = value; }

        #endregion

        #region Methods
        ///<summary>
        /// Injects a new option-button into the specified master-view
        ///</summary>
        public bool Inject(Guid masterViewId, MasterViewOption option) => OnMarshalList(host => host.Inject(masterViewId, option));
        
        ///<summary>
        /// Removes an option-button from the specified master-view
        ///</summary>
        public bool Eject(Guid masterViewId, MasterViewOption option) => OnMarshalList(host => host.Eject(masterViewId, option));

        /// <summary>
        /// Offers the call to each host in turn and stops at the first that returns true, so at
        /// most one host takes the option. Returns false if none accepts or none is exported.
        /// </summary>
        private bool OnMarshalList(Func<IMasterViewOptionHost, bool> f)
        {
            // Hosts are looked up on every call, not cached. Container must be imported before any
            // call.
            foreach (var host in Container.GetExportedValues<IMasterViewOptionHost>())
                // exclude this (service) from the calls
                if (host != this && f(host))
                    return true;
            return false;
        }
        #endregion
    }
}
