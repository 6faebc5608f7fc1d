namespace Toolbox.UI.WPF.Controls.GapFilling
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using RENDALOR.Localization;
    using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
    using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
    using RENDALOR.Toolbox.CS.Declarations.GapFilling.Outcome;

    using Toolbox.Client.Declarations;
    using Toolbox.General.Data;
    using Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;

    /// <summary>
    /// What the options ask of the control that shows the session: questions to the user, states made from other entry
    /// options, and the model built anew.
    /// </summary>
    public partial interface IExternalFillingContract
    {
        IGapFillingShell Shell { get; }

        IMessageBoxRequestProvider Messenger { get; }

        IGapFillingDataExchange DataExchange { get; }

        IGapFillingCommandData CmdData { get; }

        /// <summary>
        /// Builds the model of the state on its descriptors.
        /// </summary>
        Task BuildModel();

        /// <summary>
        /// Builds the model again with the data removed put back.
        /// </summary>
        Task RestoreModel();
    }

    /// <summary>
    /// The shell the control is shown in.
    /// </summary>
    public interface IGapFillingShell
    {
        IMessageBoxRequestProvider MessageBoxRequestProvider { get; }
    }

    /// <summary>
    /// Asks the user: a data set, one of several answers, yes or no.
    /// </summary>
    public interface IMessageBoxRequestProvider
    {
        Task<DataSetRequestResult> RequestDataSetAsync(string caption, DataSetOptions options, string initialText);

        Task<T> RequestAnswerAsync<T>(DynamicString text, DynamicString caption, List<RequestButton<T>> buttons);

        Task<AnswerResult> RequestAnswerAsync(DynamicString text, DynamicString caption, BoolAnswer defaultAnswer);
    }

    /// <summary>
    /// The data of the states: the endpoint's points, the bins of a data set, a state made from other entry options.
    /// </summary>
    public interface IGapFillingDataExchange
    {
        Task<PointsData> GetTransformedPointsData(GfDataSourceOptions data, Guid[] descriptorIds, bool withTarget, List<DataAggregationType> aggregationTypes = null);

        Task<List<KeyValuePair<string, string>>> GetBins(IGapFillingStateList list, DataSetResult dataSet);

        Task<List<KeyValuePair<string, string>>> GetBins(IGapFillingStateList list, DataSetColumn[] columns);

        Task<IGapFillingStateList> CreateState(XmlStateOptions options, object view, object history, bool preserveBinInformation);
    }

    /// <summary>
    /// The commands on the data of the states.
    /// </summary>
    public interface IGapFillingCommandData
    {
        /// <summary>
        /// Has the descriptors' values of the entry options taken when the state is made.
        /// </summary>
        Task AddDescriptorsAsync(GFStateEntryOptions entryOptions);
    }

    /// <summary>
    /// A data set the user gave (or not).
    /// </summary>
    public class DataSetRequestResult
    {
        public bool Ok { get; set; }

        public DataSetResult Result { get; set; }
    }

    /// <summary>
    /// A data set: its columns.
    /// </summary>
    public class DataSetResult
    {
        public List<DataSetColumn> DataColumns { get; } = new List<DataSetColumn>();
    }

    /// <summary>
    /// A column of a data set: its values, one a row.
    /// </summary>
    public class DataSetColumn
    {
        public List<string> Values { get; } = new List<string>();
    }

    /// <summary>
    /// The answer the user gave.
    /// </summary>
    public class AnswerResult
    {
        public BoolAnswer BoolAnswer { get; set; }
    }
}
