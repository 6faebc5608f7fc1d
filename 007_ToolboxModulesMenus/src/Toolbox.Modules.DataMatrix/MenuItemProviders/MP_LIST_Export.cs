using Microsoft.Win32;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.Docking.Client.Services;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Services;
using Toolbox.UI.WPF.Dialogs.ChemicalListExplorer;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.UI.WPF.Tools.Dialogs;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace Toolbox.Modules.DataMatrix.MenuItemProviders;

[Export(typeof(IMenuItemsProvider<IChemicalList>)), PartCreationPolicy(CreationPolicy.NonShared)]
public class MP_LIST_Export : IMenuItemsProvider<IChemicalList>
{
    [Import]
    public IToolboxFileExportService FileExporter { get; set; }
    [Import]
    public IGapFillingExportService ExportService { get; set; }
    [Import]
    public IDialogService DialogService { get; set; }
    [Import]
    public IToolboxClientService ClientService { get; set; }
    [Import]
    public IInformationItemEditService InfoEditService { get; set; }

    private void ShowState()
    {
        var text = new StringBuilder();
        text.AppendFormat("Id = {0}\n", Context.Id);
        if (Context.Parent != null)
        {
            text.AppendFormat("Parent Id = {0}\n", Context.Parent.Id);
        }
        text.AppendFormat("Children = {0}\n", Context.ChildLists.Count);
        text.AppendFormat("Type = {0}\n", Context.ListType);
        text.AppendFormat("Has target endpoint = {0}\n", Context.TargetEndpoint?.Producer != null);
        text.AppendFormat("Has target chemical = {0}\n", Context.TargetChemical != null);
        text.AppendFormat("Has task running = {0}\n", Context.IsTaskRunning);
        text.AppendFormat("Has task running (recursive) = {0}\n", Context.IsBusy);
        text.AppendFormat("IGapFillingStateList = {0}\n", Context is IGapFillingStateList);
        if (Context.HelpBits != null) text.AppendFormat("Help bits = {0}\n", Context.HelpBits.Count);
        MessageBox.Show(
            ActiveWindowMonitor.GetActiveWindow(),
            global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Format("Message.Builder", text.ToString()),
            global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("Message.State")
            );
    }

    #region IMenuItemsProvider<T>

    public IChemicalList Context { get; set; }

    public int Order => 0;

    public IEnumerable<object> MenuItems
    {
        get
        {
            var menus = new List<object>();
            menus.Add(new ToolboxMenuItem
            {
                Header = global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("MenuItem.State"),
                Workspace = ToolboxWorkspace.Developer,
                Command = new DelegateCommand(ShowState)
            });
            menus.Add(new ToolboxMenuItem
            {
                Header = global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("MenuItem.Export"),
                Items =
                {
                    new ToolboxMenuItem
                    {
                        Header = "SDF", Command = new ParameterCommand(ExportSdf, () => !exporting)
                    },
                    new ToolboxMenuItem
                    {
                        Header = "SMI", Command = new DelegateCommand(ExportSmi, () => !exporting)
                    },
                    new ToolboxMenuItem
                    {
                        Header = global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("MenuItem.CopyStatistics"),
                        Command = new DelegateCommand(CopyListStatistics, () => Context.ChildLists.Count > 0),
                    }
                },
                Workspace = ToolboxWorkspace.User
            });
            menus.Add(new ToolboxMenuItem
            {
                Header = global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("MenuItem.Print"),
                Command = new DelegateCommand(PrintList),
            });
            return menus;
        }
    }
    #endregion

    private async void ExportSmi()
    {
        await ExportSmi(FileExporter, DialogService, Context);
    }

    private void CopyListStatistics()
    {
        if (Context == null) return;
        var lists = new Stack<IChemicalList>();
        lists.Push(Context);
        var sb = new StringBuilder();
        while (lists.Count > 0)
        {
            var list = lists.Pop();
            if (list == Context)
                sb.AppendLine($"{GetListName(list)}\t{(global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("Label.Chemicals"))}\t{(global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("Label.ChemicalsWithData"))}\t{(global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("Label.MeasuredData"))}\t{(global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("Label.DataForTE"))}\t{(global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("Label.MeasuredTE"))}\t{(global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("Label.Predictions"))}");
            sb.AppendLine($"{GetListName(list)}\t{list.Statistics.ChemicalsCount}\t{list.Statistics.ChemicalsWithDataCount}\t{list.Statistics.MeasuredDataCount}\t{list.Statistics.ChemicalsWithDataForTargetEndpointCount}\t{list.Statistics.MeasuredDataForTargetEndpointCount}\t{list.Statistics.PredictionsCount}");
            for (var i = list.ChildLists.Count - 1; i >= 0; i--)
                lists.Push(list.ChildLists[i]);
        }
        Clipboard.SetText(sb.ToString());
        DialogService.ShowMessage(
            global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("ListStatisticCopied"),
            global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("Message.Toolbox"), textAlignment: TextAlignment.Center);
    }

    private void PrintList()
    {
        var caption = global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("PrintCommand");
        var dialog = new ChemicalListExplorerDialog(Context, options: ExplorerOptions.Print)
        {
            OkButtonCaption = caption,
        };
        ActiveWindowMonitor.EnsureOwnership(dialog);
        if (!dialog.ShowDialog().GetValueOrDefault())
            return;
        dialog.FinCommand(caption, null)?.Execute(null);
    }

    bool exporting;

    private async void ExportSdf(object p)
    {
        exporting = true;
        try
        {
            var sfd = new SaveFileDialog { Filter = "SDF File|*.sdf", DefaultExt = ".sdf" };
            var result = sfd.ShowDialog(Application.Current.MainWindow);
            if (result.GetValueOrDefault() == true)
            {
                await Task.Run(async () =>
                {
                    var exportResult = await FileExporter.ExportSDF(Context, sfd.FileName);
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (exportResult.Item1)
                        {
                            var text = RestrictonMessage(exportResult.Item3, Context.Count) + global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Format("ErrorsFinishedExport", exportResult.Item2.Count);
                            DialogService.ShowMessage(text, global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("Message.Success"), new List<KeyValuePair<string, string>>(exportResult.Item2), textAlignment: TextAlignment.Center);
                        }
                    });
                });
            }
        }
        finally
        {
            exporting = false;
        }
    }

    public static async Task ExportSmi(IToolboxFileExportService FileExporter, IDialogService DialogService, IChemicalList Context)
    {
        if (Context == null)
            return;

        var sfd = new SaveFileDialog { Filter = "SMI File|*.smi", DefaultExt = ".smi" };
        var result = sfd.ShowDialog(Application.Current.MainWindow);
        if (result.GetValueOrDefault() == true)
        {
            await FileExporter.ExportSMI(Context, sfd.FileName)
                .ContinueWith(t =>
                {
                    var result = t.Result;
                    if (result.Item1)
                    {
                        var text = RestrictonMessage(result.Item3, Context.Count) + global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Format("ErrorsFinishedExport", result.Item2.Count);
                        DialogService.ShowMessage(text, global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("Message.Success"), new List<KeyValuePair<string, string>>(result.Item2), textAlignment: TextAlignment.Center);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }

    private static string RestrictonMessage(int noneExportableChemicals, int allChemicals)
    {
        string restrictonMessage = noneExportableChemicals == 0 ? string.Empty : global::Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Format("RestrictionMessage", noneExportableChemicals, allChemicals);
        if (string.IsNullOrEmpty(restrictonMessage))
            return "";
        restrictonMessage += Environment.NewLine;
        return restrictonMessage;
    }

    internal static string GetListName(IChemicalList list)
    {
        var caption = list.Caption;
        if (!caption.StartsWith("#"))
            return caption;
        return string.Join(" ", caption.Split(" ", StringSplitOptions.None).Skip(2));
    }

    public static IEnumerable<EnGfStateViewTypes> ReadAcrossViews { get; set; }

    public static IEnumerable<EnGfStateViewTypes> TrendQsarViews { get; set; }
}
