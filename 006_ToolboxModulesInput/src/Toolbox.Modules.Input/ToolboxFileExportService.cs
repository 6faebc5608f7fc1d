/*
 * Exports a chemical list to an SDF or a SMILES file. Both exports run in phases, and each phase
 * gets its own progress token. First they fetch the ids of non-restricted chemicals for the list's
 * document. Then they fetch substance info. Last, a counted progress bar tracks the write. The SDF
 * path converts each permitted substance to a structure, writes them with SdfWriter on a worker
 * thread, and reports chemicals that have no SMILES. The SMILES path passes the substances to
 * ExportTools.ExportSmi. Each method returns a success flag, a failure dictionary and a count of
 * chemicals that were not written.
 */
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations;
using Toolbox.General.ChemicalList;
using Toolbox.General.Substance;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Toolbox.Modules.Input.Properties;
using Toolbox.General;
using RENDALOR.Localization;
using RENDALOR.IO.Writer.SDF;

namespace Toolbox.Modules.Input;

[Export(typeof(IToolboxFileExportService))]
public class ToolboxFileExportService : IToolboxFileExportService
{
	#region Import Properties

	IToolboxClientService _ClientService;
	[Import]
    public IToolboxClientService ClientService
    {
        get { return _ClientService; }
        set { _ClientService = value; }
    }

	IProgressPanel _ProgressPanel;
	[Import]
    public IProgressPanel ProgressPanel
    {
        get { return _ProgressPanel; }
        set { _ProgressPanel = value; }
    }

	IDialogService _DialogService;
	[Import]
	public IDialogService DialogService
	{
		get { return _DialogService; }
		set { _DialogService = value; }
	}

	#endregion

    #region IToolboxFileExportService

    public async Task<Tuple<bool, ConcurrentDictionary<string, string>, int>> ExportSDF(IChemicalList list, string filePath)
    {
		// One token variable is reused across three phases, and each finally block disposes only
		// the token of its own phase.
		ProgressToken progressToken = null;

        uint missingStructures = 0;
        HashSet<Guid> existingHash;

		try
		{
			progressToken = ProgressPanel.BeginIndeterminate(Lang.ResourceManager.Translate("TaskNameChemicalsExport"));

			// These ids filter the substance info in the write loop, so restricted chemicals are
			// left out of the file.
			var existing = await ClientService.Client.GetNonRestrictedChemicalsAsync(list.Document, list);
			existingHash = new HashSet<Guid>(existing);
		}
		finally
		{
			progressToken?.Dispose();
		}

		IReadOnlyList<SubstanceInfo> sInfo;
#pragma warning disable CA1859 // Use concrete types when possible for improved performance
		IEnumerable<ChemicalRef> missingRefs;
#pragma warning restore CA1859 // Use concrete types when possible for improved performance

		try
		{
			progressToken = ProgressPanel.BeginIndeterminate(Lang.ResourceManager.Translate("TaskNameStructuralInformation"));

			sInfo = await ClientService.Client.GetSubstanceInfoAsync(list);

            // The count only decides whether to build the query. The query is deferred, so
            // list.Smiles is called when Count() runs later.
            missingStructures = list.GetMissingStructureCount();

            if (missingStructures > 0)
            {
                //Find all chemicals which are not yet parsed
                missingRefs = from c in list
                              where string.IsNullOrEmpty(list.Smiles(c))
                              select c;
            }
            else
            {
                // An empty array makes missingCount 0, which suppresses the message box.
                missingRefs = new ChemicalRef[0];
            }
		}
		finally
		{
			progressToken?.Dispose();
		}

        // Write to File
        var substances = new List<Structure>();
        var conversionFailures = new ConcurrentDictionary<string, string>();
        int missingCount = missingRefs.Count();

		try
		{
			// The maximum is list.Count, but index advances once per sInfo entry, including the
			// entries that are skipped.
			progressToken = ProgressPanel.BeginProgress(Lang.ResourceManager.Translate("TaskName.Exporting"), list.Count);

			int index = 0;
            foreach (var s in sInfo)
            {
				index++;
				// Cancelling throws OperationCanceledException out of the method, and the finally
				// block still disposes the token.
				progressToken.CancellationToken.ThrowIfCancellationRequested();

				progressToken.Value = index;
				// Null entries and ids missing from existingHash are skipped. They still advance
				// the progress value.
				if (s == null || !existingHash.Contains(s.UniqueId))
                    continue;
                var structure = s.ToSdfStructure();
                // A substance that converts to null is dropped without an entry in
                // conversionFailures.
                if (structure != null)
                    substances.Add(structure);
            }
			progressToken.CancellationToken.ThrowIfCancellationRequested();

			progressToken.TaskName = Lang.ResourceManager.Translate("TaskNameExportingFile");

            var sdfWriter = new SdfWriter();

			// Arguments are evaluated left to right, so conversionFailures is read after WriteFile
			// returns and reflects whatever WriteFile assigned through ref.
			var writeFileTask = Task.Run(() => new Tuple<bool, ConcurrentDictionary<string, string>, int>(
				sdfWriter.WriteFile(substances, filePath, progressToken.CancellationToken, ref conversionFailures),
				conversionFailures,
				missingCount));

			var result = await writeFileTask;

            //Report chemicals without structures, if any
            if (missingCount > 0)
            {
                // The message is shown only after the file has been written, and only when some
                // chemicals had empty SMILES.
                _DialogService.ShowMessageBox(
                    string.Format(Lang.ResourceManager.Translate("MessageFailedParseRecords2"), missingCount),
                    Lang.ResourceManager.Translate("CannotParseStructures"),
                    MessageBoxButton.OK);
            }

            return result;
		}
		finally
		{
			progressToken?.Dispose();
		}
    }

    /// <summary>
    /// Returns the first record that is not blank. For example, { "", " ", "A" } gives "A". With no
    /// such record it returns an empty string.
    /// </summary>
    private static string GetChemicalIdentifier(IEnumerable<string> records)
    {
		return records.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x)) ?? string.Empty;
	}
    
    /// <summary>
    /// The whole export runs inside Task.Run. A null chemicalsToExport means every substance is
    /// exported.
    /// </summary>
    public async Task<Tuple<bool, ConcurrentDictionary<string, string>, int>> ExportSMI(IChemicalList list, string filePath, HashSet<Guid> chemicalsToExport = null)
	{
        return await Task.Run(async () =>
          {
			  var conversionFailures = new ConcurrentDictionary<string, string>();
			  // Formatting options are read once, before any file work starts.
			  var sep = ClientService.Client.ClientOptions.FormatOptions.ListSeparator;
			  var casAddDashes = ClientService.Client.ClientOptions.FormatOptions.CasAddDashes;

              ProgressToken progressToken = null;

              HashSet<Guid> existingHash;

			  try
			  {
				progressToken = ProgressPanel.BeginIndeterminate(Lang.ResourceManager.Translate("TaskNameChemicalsExport"));

                var existing = await ClientService.Client.GetNonRestrictedChemicalsAsync(list.Document, list);
                existingHash = new HashSet<Guid>(existing);
			  }
			  finally
			  {
				progressToken?.Dispose();
			  }

			  // Resetting the variable means a failed BeginIndeterminate below cannot lead to
			  // disposing the earlier token a second time.
			  progressToken = null;


              IReadOnlyList<SubstanceInfo> substances;
			  try
			  {
				progressToken = ProgressPanel.BeginIndeterminate(Lang.ResourceManager.Translate("TaskNameStructuralInformation"));

				substances = await ClientService.Client.GetSubstanceInfoAsync(list);
			  }
			  finally
			  {
				progressToken?.Dispose();
			  }

			  progressToken = null;

			  // This total feeds both the progress maximum and the unwritten count. For example,
			  // 10 selected chemicals with 7 processed returns 3.
			  int total = chemicalsToExport?.Count ?? list.Count;

			  var progressToken2 = ProgressPanel.BeginProgress(Lang.ResourceManager.Translate("TaskName.Exporting"), total);

              int processed = 0;
			  try
			  {
				// FileMode.Create truncates an existing file. The stream is closed when the try
				// block exits.
				using var fs = File.Open(filePath, FileMode.Create);

                IEnumerable<SubstanceInfo> llist;
                if (chemicalsToExport == null)
                    llist = substances;
                else
                    llist = substances.Where(s => chemicalsToExport.Contains(s.UniqueId));

				// ExportSmi updates processed through ref and reports progress through the
				// callback.
				RENDALOR.Toolbox.CS.Declarations.Tools.ExportTools.ExportSmi(fs, llist,
					existing: existingHash,
					casAddDashes: casAddDashes,
					listSeparator: sep,
					progressToken2.CancellationToken,
					ref processed, (p) => progressToken2.Value = p);

                // Success means the export was not cancelled, even if some chemicals went
                // unprocessed.
                return new Tuple<bool, ConcurrentDictionary<string, string>, int>(!progressToken2.CancellationToken.IsCancellationRequested, conversionFailures, total - processed);
			  }
			  finally
			  {
				progressToken2?.Dispose();
			  }
		  });
    }
    #endregion
}
