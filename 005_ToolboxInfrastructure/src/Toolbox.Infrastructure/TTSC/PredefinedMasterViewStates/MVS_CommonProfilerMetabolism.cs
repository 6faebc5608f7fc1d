/*
 * Sets up a master-view decorator state whose grouping and sorting options classify toolbox
 * objects by their about data (donator, authors, version, website, adopted) and, while a debugger
 * is attached, by extra developer flags. Each option is a lambda that takes a list item, treats it
 * as a TwoTierSelectionExtendedItem, and passes its ToolboxObject or ObjectAbout to a small
 * selector. Grouping lambdas go through ProcessItemsByAbout or ProcessItemsByInfo, which return
 * exactly one group name and fall back to UnknownGroup. Sorting lambdas go through SortKeyByAbout
 * or SortKeyByInfo, which return the raw value or null. The constructor adds every option to the
 * inherited GroupingOptions and SortingOptions, in the order it registers them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.Properties;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class MVS_CommonProfilerMetabolism : BasicTTSCMasterViewDecoratorState
    {
        #region Private parts

        /// <summary>
        /// Labels in AdditionalInfo that mark the adopted entry; they are compared exactly and are
        /// not translated, unlike the version label.
        /// </summary>
        private List<string> AdoptedLabels =
            new List<string>() {"Adopted", "Adopted in version"};
        
        /// <summary>
        /// Builds the group key for one item as a one-element sequence: the selector's result, or
        /// UnknownGroup when the object, its about data or the selected text is missing (null or
        /// empty). For example, an item whose Donator is "" lands in UnknownGroup.
        /// </summary>
        private IEnumerable<string> ProcessItemsByAbout(object item, Func<ITbObjectAbout, string> getValue)
        {
            var extendedItem = item as TwoTierSelectionExtendedItem;
            if (extendedItem.ToolboxObject == null || extendedItem.ToolboxObject.ObjectAbout == null)
                return new string[] { UnknownGroup };
            
            var res = getValue.Invoke(extendedItem.ToolboxObject.ObjectAbout);
            return new string[] {string.IsNullOrEmpty(res) ? UnknownGroup : res };
        }
        
        /// <summary>
        /// Works like ProcessItemsByAbout, but the selector reads the ToolboxObjectInfo itself, so
        /// ObjectAbout may be null here; the "Has about info" option depends on that.
        /// </summary>
        private IEnumerable<string> ProcessItemsByInfo(object item, Func<ToolboxObjectInfo, string> getValue)
        {
            var extendedItem = item as TwoTierSelectionExtendedItem;
            if (extendedItem.ToolboxObject == null)
                return new string[] { UnknownGroup };
            
            var res = getValue.Invoke(extendedItem.ToolboxObject);
            return new string[] {string.IsNullOrEmpty(res) ? UnknownGroup : res };
        }        
        
        /// <summary>
        /// Returns the value of the first about pair whose label equals the translated
        /// "MasterViewOption.Version" text, or null. The label is translated on every call, so
        /// matching follows the UI language active at that moment; for example, pairs
        /// [(Authors,"A"),(Version,"2.1")] give "2.1".
        /// </summary>
        private string ProcessAbouts(IReadOnlyList<AboutTextPair> abouts)
        {
            if (abouts == null || !abouts.Any())
                return null;
            var version = abouts.FirstOrDefault(x => x.Label.Equals(Lang.ResourceManager.Translate("MasterViewOption.Version")));
            if (version == null)
                return null;
            return version.Value;
        }        
        
        
        
        /// <summary>
        /// Sort key for one item: the selector's raw value, or null when the object or its about
        /// data is absent. Unlike grouping, empty strings are not replaced, so null and "" stay
        /// distinct keys.
        /// </summary>
        private object SortKeyByAbout(object item, Func<ITbObjectAbout, string> getValue)
        {
            var extendedItem = item as TwoTierSelectionExtendedItem;
            if (extendedItem.ToolboxObject == null || extendedItem.ToolboxObject.ObjectAbout == null)
                return null;
            
            return getValue.Invoke(extendedItem.ToolboxObject.ObjectAbout);
        }
        
        
        private object SortKeyByInfo(object item, Func<ToolboxObjectInfo, string> getValue)
        {
            var extendedItem = item as TwoTierSelectionExtendedItem;
            if (extendedItem.ToolboxObject == null)
                return null;

            return getValue.Invoke(extendedItem.ToolboxObject);
        }    
        
        /// <summary>
        /// The first pair in list order whose label is in AdoptedLabels gives the result. No match,
        /// or an empty or null list, gives null, which grouping turns into UnknownGroup.
        /// </summary>
        private string ProcessAboutsAdopted(IReadOnlyList<AboutTextPair> abouts)
        {
            if (abouts == null || !abouts.Any())
                return null;
            var adopted = abouts.FirstOrDefault(x=>AdoptedLabels.Contains(x.Label));
            if (adopted == null)
                return null;
            return adopted.Value;
        }            
        
        /// <summary>
        /// Developer-only options, added by the constructor only while a debugger is attached.
        /// Flags become "Yes"/"No" text so they fit the string-based group and sort keys.
        /// </summary>
        private void DevEnvGrouping()
        {
            GroupingOptions.Add(new MasterViewGroupOption("DEV: Disclaimer", x =>
                ProcessItemsByAbout(x,  (i) => i.Disclaimer)
            ));
            
            GroupingOptions.Add(new MasterViewGroupOption("DEV: Has options", x =>
                ProcessItemsByInfo(x,  (i) => i.HasOptions ? "Yes": "No")
            ));      
            
            
            GroupingOptions.Add(new MasterViewGroupOption("DEV: Has about info", x =>
                ProcessItemsByInfo(x,  (i) => i.ObjectAbout != null ? "Yes": "No")
            ));              

            GroupingOptions.Add(new MasterViewGroupOption("DEV: Works with mixtures", x =>
                ProcessItemsByInfo(x,  (i) => i.WorkWithMixtures ? "Yes":"No")
            ));              

            GroupingOptions.Add(new MasterViewGroupOption("DEV: Works with tautomeric sets", x =>
                ProcessItemsByInfo(x,  (i) => i.WorkWithTautomericSets ? "Yes" : "No")
            ));

            GroupingOptions.Add(new MasterViewGroupOption("DEV: Can be deleted", x =>
                ProcessItemsByInfo(x, (i) => i.CanBeDeleted ? "Yes" : "No")
            ));              

            
            //Sorting
            
            
            
            SortingOptions.Add(new MasterViewSortOption("DEV: Disclaimer", (x,f)=>
                SortKeyByAbout(x, (i) => i.Disclaimer)
            ));            
            
            
            SortingOptions.Add(new MasterViewSortOption("DEV: Has options", (x,f)=>
                SortKeyByInfo(x, (i) => i.HasOptions ? "Yes": "No")
            ));                  

            SortingOptions.Add(new MasterViewSortOption("DEV: Has about info", (x,f)=>
                SortKeyByInfo(x, (i) => i.ObjectAbout != null ? "Yes": "No")
            ));                      

            SortingOptions.Add(new MasterViewSortOption("DEV: Works with tautomeric sets", (x,f)=>
                SortKeyByInfo(x,  (i) => i.WorkWithTautomericSets ? "Yes" : "No")
            ));

            SortingOptions.Add(new MasterViewSortOption("DEV: Can be deleted", (x,f)=>
                SortKeyByInfo(x, (i) => i.CanBeDeleted ? "Yes" : "No")
            ));                      
        }        
        


        #endregion
        #region Public part

        /// <summary>
        /// Option names are translated once here, so they keep the language that is active at
        /// construction time.
        /// </summary>
        public MVS_CommonProfilerMetabolism(Guid id = new Guid()) :base(id)
        {
            GroupingOptions.Add(new MasterViewGroupOption(Lang.ResourceManager.Translate("MasterViewOption.Donator"), 
                x=>ProcessItemsByAbout(x, (_) => _.Donator)));
            
            GroupingOptions.Add(new MasterViewGroupOption(Lang.ResourceManager.Translate("MasterViewOption.Authors"), 
                x=> ProcessItemsByAbout(x, (_) => _.Authors )));
            
            GroupingOptions.Add(new MasterViewGroupOption(Lang.ResourceManager.Translate("MasterViewOption.Version"), 
                x=> ProcessItemsByAbout(x, (_) => ProcessAbouts(_.AdditionalInfo)) ));
            
            // The website group shows only whether a URL exists, never the URL itself.
            GroupingOptions.Add(new MasterViewGroupOption(Lang.ResourceManager.Translate("MasterViewOption.Website"), 
                x=> ProcessItemsByAbout(x, (_) => string.IsNullOrEmpty(_.Url) ? "Not available": "Available")) );
            
            GroupingOptions.Add(new MasterViewGroupOption(Lang.ResourceManager.Translate("MasterViewOption.Adopted"), 
                x=> ProcessItemsByAbout(x,(_) => ProcessAboutsAdopted(_.AdditionalInfo))) );
            
            SortingOptions.Add(new MasterViewSortOption(Lang.ResourceManager.Translate("MasterViewOption.Donator"),
                (x,f)=>SortKeyByAbout(x, (_) => _.Donator) ));
            
            SortingOptions.Add(new MasterViewSortOption(Lang.ResourceManager.Translate("MasterViewOption.Authors"),
                (x,f)=>SortKeyByAbout(x, (_) => _.Authors) ));
            
            SortingOptions.Add(new MasterViewSortOption(Lang.ResourceManager.Translate("MasterViewOption.Version"),
                (x,f)=>SortKeyByAbout(x, (_) => ProcessAbouts(_.AdditionalInfo)) ));
            
            // The sort key is the text of a bool, "True" or "False", so it has just two values and
            // items with a URL sort apart from those without one.
            SortingOptions.Add(new MasterViewSortOption(Lang.ResourceManager.Translate("MasterViewOption.Website"),
                (x,f)=>SortKeyByAbout(x, (_) => (!string.IsNullOrEmpty(_.Url)).ToString()) ));
            
            SortingOptions.Add(new MasterViewSortOption(Lang.ResourceManager.Translate("MasterViewOption.Adopted"),
                (x,f)=> SortKeyByAbout(x, (_) => ProcessAboutsAdopted(_.AdditionalInfo)) ));
            
            // Developer options are added after the regular ones, so they come last in both lists.
            if (System.Diagnostics.Debugger.IsAttached)
                DevEnvGrouping();
        }
 
        
        #endregion
    }
}
