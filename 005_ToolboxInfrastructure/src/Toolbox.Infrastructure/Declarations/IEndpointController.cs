/*
 * Declares the endpoint controller contract: two-tier selection models for databases, metabolite
 * databases and inventories, commands to gather data, export, import and delete sources, and
 * methods to read, replace, push and pop the current source selection.
 */
using RENDALOR.UI.WPF.Tools.Commands;
using Prism.Commands;
using System.Collections.Generic;
using System.Windows;
using Toolbox.Client.Declarations;
using Toolbox.General;

namespace Toolbox.Infrastructure.Declarations
{
	public delegate void SearchCompletedCallback(IChemicalList list);

	public interface IEndpointController
	{
		bool HasAnySelectedSources { get; }

		TTSC.ITwoTierSelection DatabasesModel { get; }

		TTSC.ITwoTierSelection MetaboliteDatabasesModel { get; }

		TTSC.ITwoTierSelection InventoriesModel { get; }

		DelegateCommand GatherDataCommand { get; }

		DelegateCommand IUCLID6ExportCommand { get; }

		/// <summary>
		/// Unlike the other commands, the two import commands are settable, so they can be replaced
		/// after construction.
		/// </summary>
		ActionCommand ImportCommand { get; set; }

		ActionCommand ImportFromIUCLIDCommand { get; set; }

		DelegateCommand DeleteDatabase { get; }

		DelegateCommand DeleteInvenotory { get; }

		List<string> GetSelectedDatabases();

        List<string> GetSelectedDatabasesEx();
        		
		bool IsAnySourceSelected();
		bool SetCurrentDataSources(IEnumerable<(string sourceId, string sourceType)> dataSources, Window confirmOperationDlg = null);

		void PushSelectedDataSources();
		void PopSelectedDataSources();
	}
}
