using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.UI.WPF.Controls.GapFilling.Models;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels
{
    /// <summary>
    /// The descriptors of the controls as the session takes them.
    /// </summary>
    public static class GapFillingClientTools
    {
        /// <summary>
        /// The source options of the descriptor: its own, else those the state has for it, else a calculated descriptor;
        /// in the unit chosen for the descriptor.
        /// </summary>
        public static Task<GfDataSourceOptions> ClientDescriptorToClinetServerDescriptor(IExecuteOptionsService optionsService, IGapFillingStateList list, Descriptor descriptor)
        {
            var options = descriptor.Source
                          ?? list.StateEntryOption.XDescriptors.Select(x => x.Item1).FirstOrDefault(x => x.Name == descriptor.Name)
                          ?? new GfDataSourceOptions(EnGfDataSourceType.Descriptor, descriptor.Name, new GfDataOptions(descriptor.Units));
            if (descriptor.Units != null && !Equals(descriptor.Units, options.Unit))
            {
                options = new GfDataSourceOptions(options);
                options.DataOptions.Unit = descriptor.Units;
            }

            return Task.FromResult(options);
        }

        public static async Task<IEnumerable<GfDataSourceOptions>> ClientDescriptorToClinetServerDescriptor(IExecuteOptionsService optionsService, IGapFillingStateList list,
            IEnumerable<Descriptor> descriptors)
        {
            var result = new List<GfDataSourceOptions>();
            foreach (var descriptor in descriptors.ToList())
            {
                result.Add(await ClientDescriptorToClinetServerDescriptor(optionsService, list, descriptor));
            }

            return result;
        }
    }
}
