/*
 * The control answers the options' requests itself: it asks the user through the dialog service,
 * turns the typed text into data set columns and bins, reads the points of the list's current
 * view, and makes states through the active session of a clone of its list. Shell, messenger, data
 * exchange and command data all return this same instance. Most results are returned as completed
 * tasks. A failed model build shows its error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Outcome;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using Toolbox.Client.Declarations;
using Toolbox.General.Data;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;

namespace Toolbox.UI.WPF.Controls.GapFilling
{
    /// <summary>
    /// The control answers what the options ask of it: it asks the user through the dialog service and makes states
    /// through the session of its list.
    /// </summary>
    public partial class GapFillingSessionControl : IGapFillingShell, IMessageBoxRequestProvider, IGapFillingDataExchange, IGapFillingCommandData
    {
        public IGapFillingShell Shell => this;

        public IMessageBoxRequestProvider MessageBoxRequestProvider => this;

        public IMessageBoxRequestProvider Messenger => this;

        public IGapFillingDataExchange DataExchange => this;

        public IGapFillingCommandData CmdData => this;

        public Task BuildModel() => ShowIfFailed(DataSource.ChemicalList.ActiveGapFillingSession.BuildModel(DataSource.ChemicalList, null));

        /// <summary>
        /// Same call as BuildModel but with the extra argument true, and also routed through
        /// ShowIfFailed.
        /// </summary>
        public Task RestoreModel() => ShowIfFailed(DataSource.ChemicalList.ActiveGapFillingSession.BuildModel(DataSource.ChemicalList, null, true));

        /// <summary>
        /// Asks for the rows of a data set, one a line, the values of a row separated by '®' (name®outcome).
        /// </summary>
        public Task<DataSetRequestResult> RequestDataSetAsync(string caption, DataSetOptions options, string initialText)
        {
            var result = new DataSetRequestResult();
            // When the user cancels the input, the result keeps Ok false and Result null.
            if (!DialogService.RequestInput(caption, Lang.ResourceManager.Translate("CreateBins.Description"), initialText ?? string.Empty, out string text))
            {
                return Task.FromResult(result);
            }

            // Rows are split on newlines and semicolons, with empty entries dropped, and each row
            // is trimmed and split on '®'. For example, "a®1;b®2\nc" gives the rows [a,1], [b,2]
            // and [c].
            var rows = (text ?? string.Empty).Split(new[] { '\n', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim().Split('®')).ToList();
            var dataSet = new DataSetResult();
            // The widest row sets the column count, and shorter rows get empty strings in their
            // missing cells. With the example above, the second column holds "1", "2" and "".
            // Empty text gives no columns.
            var width = rows.Count == 0 ? 0 : rows.Max(r => r.Length);
            for (var c = 0; c < width; c++)
            {
                var column = new DataSetColumn();
                column.Values.AddRange(rows.Select(r => c < r.Length ? r[c].Trim() : string.Empty));
                dataSet.DataColumns.Add(column);
            }

            result.Result = dataSet;
            // Ok is true only when the row count reaches MinCount, counting the minimum as 0 when
            // options is null.
            result.Ok = rows.Count >= (options?.MinCount ?? 0);
            return Task.FromResult(result);
        }

        public Task<T> RequestAnswerAsync<T>(DynamicString text, DynamicString caption, List<RequestButton<T>> buttons)
        {
            // The first button is preselected, and null if there are none. A cancelled choice, or
            // a selection that is not a RequestButton<T>, returns default(T).
            object selected = buttons.FirstOrDefault();
            return Task.FromResult(DialogService.SelectOne(caption.DisplayText, text.DisplayText, buttons.Cast<object>().ToList(), ref selected) && selected is RequestButton<T> button
                ? button.Value
                : default(T));
        }

        /// <summary>
        /// A true answer from Confirm maps to Yes and anything else to No.
        /// </summary>
        public Task<AnswerResult> RequestAnswerAsync(DynamicString text, DynamicString caption, BoolAnswer defaultAnswer) =>
            Task.FromResult(new AnswerResult { BoolAnswer = DialogService.Confirm(text.DisplayText, caption.DisplayText) ? BoolAnswer.Yes : BoolAnswer.No });

        /// <summary>
        /// The endpoint values of the state's points, one row each.
        /// </summary>
        public Task<PointsData> GetTransformedPointsData(GfDataSourceOptions data, Guid[] descriptorIds, bool withTarget, List<DataAggregationType> aggregationTypes = null)
        {
            // Points come from every points view of the list's current view, across all their
            // series. Each row holds a point's X then Y, and no view gives no rows.
            var points = DataSource.ChemicalList.GfView?.OfType<GfStateViewDataPoints>().SelectMany(v => v.DataSeries).SelectMany(s => s.Points)
                         ?? Enumerable.Empty<GfStateViewDataPoint>();
            return Task.FromResult(new PointsData { Rows = points.Select(p => (IReadOnlyList<double?>)new[] { p.X, p.Y }).ToList() });
        }

        public Task<List<KeyValuePair<string, string>>> GetBins(IGapFillingStateList list, DataSetResult dataSet) => GetBins(list, dataSet.DataColumns.ToArray());

        /// <summary>
        /// The bins of a data set: each row's name (first column) with its outcome (second column).
        /// </summary>
        public Task<List<KeyValuePair<string, string>>> GetBins(IGapFillingStateList list, DataSetColumn[] columns)
        {
            // Fewer than two columns give no bins. Zip stops at the shorter column, and rows with
            // an empty name are dropped. For example, names "a", "", "c" with outcomes "1", "2",
            // "3" give a→1 and c→3.
            var bins = columns.Length < 2
                ? new List<KeyValuePair<string, string>>()
                : columns[0].Values.Zip(columns[1].Values, (name, outcome) => new KeyValuePair<string, string>(name, outcome)).Where(b => b.Key.Length > 0).ToList();
            return Task.FromResult(bins);
        }

        /// <summary>
        /// A state of the list made from the entry options.
        /// </summary>
        public async Task<IGapFillingStateList> CreateState(XmlStateOptions options, object view, object history, bool preserveBinInformation)
        {
            // The state is made on a clone, so the shown list is not changed. The clone takes the
            // options' X descriptors and a copy of their prediction options.
            var list = DataSource.ChemicalList.Clone();
            list.StateEntryOption.XDescriptors = options.XDescriptors.ToList();
            list.StateEntryOption.PredictionOptions = options.PredictionOptions.Clone();
            // The bin state survives only when bin information is to be preserved and the clone
            // already had it.
            list.StateEntryOption.BinState = preserveBinInformation && list.StateEntryOption.BinState;
            var result = await list.ActiveGapFillingSession.CreateCopyFrom(list);
            // A failed copy returns null instead of the clone.
            return result.Success ? list : null;
        }

        public Task AddDescriptorsAsync(GFStateEntryOptions entryOptions)
        {
            // the session retrieves the descriptors' values when it makes the state
            entryOptions.RetrieveDescriptors = false;
            return Task.CompletedTask;
        }

        private async Task ShowIfFailed(Task<Client.Declarations.GapFilling.CreateStateResult> making)
        {
            // On failure, the session's error message is shown centred under the translated
            // message title.
            var result = await making;
            if (!result.Success)
            {
                DialogService.ShowMessage(result.ErrorMessage, Lang.ResourceManager.Translate("Message.Title"), null, TextAlignment.Center);
            }
        }
    }
}
