/*
 * Shows a "no data" message when the user selects an endpoint whose path is in a fixed set.
 */
using System.Collections.Generic;
using System.Windows;
using CommonServiceLocator;
using RENDALOR.Localization;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Properties;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Infrastructure
{
    public class UserExperience
    {
        /// <summary>
        /// Each entry is an endpoint path with its levels joined by '#', compared as an exact,
        /// case-sensitive string.
        /// </summary>
        private static readonly List<string> _noDataAvailableIMids = new List<string>()
        {
            $"Physical Chemical Properties#Partition Coefficient:#Gas/Atmospheric particulates",
            $"Environmental Fate and Transport#Biodegradation#Biodegradation in Sewage Treatment Plant",
            $"Environmental Fate and Transport#Biodegradation#Biodegradation in Water: Screening Tests#Biodegradation Probability",
            $"Environmental Fate and Transport#Biodegradation#Biodegradation in Water: Screening Tests#Half-life",
            $"Environmental Fate and Transport#Photodegradation#Phototransformation in Air#Dissipation half-life of parent compound",
            $"Environmental Fate and Transport#Photodegradation#Phototransformation in Air#Rate constant",
            $"Environmental Fate and Transport#Transport and Distribution between Environmental Compartments#Water Volatilization Half-lives",
            $"Human Health Hazards#Photoinduced toxicity",
            $"Human Health Hazards#ADME#Metabolism"
        };

        public static void OnEndpointSelected(IResultProducer producer)
        {
            // Example: FullPath ["Human Health Hazards", "Photoinduced toxicity"] joins to "Human
            // Health Hazards#Photoinduced toxicity", which matches an entry.
            var pid = string.Join("#", producer.FullPath);
            if (_noDataAvailableIMids.Contains(pid))
            {
                // The dialog service is resolved from the service locator only on a match, so
                // unlisted endpoints never touch it.
                var dialogService = ServiceLocator.Current.GetInstance<IDialogService>();
                // The message and title are translated resource keys, and the text is centered.
                dialogService.ShowMessage(Lang.ResourceManager.Translate("Message.NoDataAvailable"), Lang.ResourceManager.Translate("Message.Toolbox"), null, TextAlignment.Center);
            }
        }
    }
}
