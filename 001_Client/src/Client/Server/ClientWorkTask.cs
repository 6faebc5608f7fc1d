/*
 * Adapts a client-side job to the server's work-task contract so that server code can report
 * progress, check cancellation and build chemicals while running on the client. The constructor
 * fixes the caption, user, condition, start time and cancellation token, and progress counters
 * stay mutable afterwards. Chemical creation is forwarded to the client server object, and cache
 * switches are read from the client's current options. Subtasks are new instances that share this
 * task's user, condition, client, server and cancellation source.
 */
using System;
using System.Collections.Generic;
using Toolbox.Client.Declarations;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;
using Toolbox.General.Server;
using Toolbox.General.User;

namespace ClientServer.Server
{
    /// <summary>
    /// Cache-option properties read the client options on every call, so a change to those options
    /// after construction is seen by later reads.
    /// </summary>
    public class ClientWorkTask : ITbWorkTask
    {
        private IToolboxClient _tbClient;
        private readonly IToolboxClientSerever _tbServer;
        private readonly bool _stereoMode;
        private readonly ICondition _condition;

        private Chemical _targetChemical;
        private bool _timeout;
        private int _maxProgress;
        private int _progressLevel;
        private bool _meaningfulProgress;
        private readonly DateTime _timeStamp;
        private readonly string _caption;
        private readonly IToolboxUser _user;
        private string _status;
        private readonly ITbCancellationToken _cancellationToken;
        private ITbObjectCatalog _tbObjectCatalog;

        public ClientWorkTask(string taskCaption, ICondition condition, System.Threading.CancellationToken token, IToolboxUser user, IToolboxClient tbClient, IToolboxClientSerever clientServer, int maxProgress, bool meaningfulProgress)
        {
            _caption = taskCaption;
            _user = user;
            _tbClient = tbClient;
            _tbServer = clientServer;
            _condition = condition;
            // A null condition yields false, as does any stereo mode other than AccountStereo.
            _stereoMode = (condition != null && condition.StereoMode == Toolbox.General.StereoMode.AccountStereo);
            // The token is wrapped once here, so TbToken always returns a ClientCancellationToken
            // and the casts in the subtask factories hold.
            _cancellationToken = new ClientCancellationToken(token);
            // Local clock time when the task is built, exposed through StartedAt.
            _timeStamp = DateTime.Now;
            MaxProgress = maxProgress;
            MeaningfulProgress = meaningfulProgress;
        }
        public bool StereoMode
        {
            get { return _stereoMode; }
        }

        public bool UseCalculatorCache { get { return _tbClient.ClientOptions.GeneralOptions.UseCalculatorCache; } }

        public bool UseCalculatorExternalCache { get { return _tbClient.ClientOptions.GeneralOptions.UseExternalCalculatorCache; } }

        public bool UseProfilingCache { get { return _tbClient.ClientOptions.ProfilingOptions.UseProfilingCache; } }

        public bool UseProfilingExternalCache { get { return _tbClient.ClientOptions.ProfilingOptions.UseProfilingExternalCache; } }

        public bool UseMetabolismCache { get { return _tbClient.ClientOptions.ProfilingOptions.UseMetabolismCache; } }

        /// <summary>
        /// Every read throws NotSupportedException.
        /// </summary>
        public ITbCalcService CalcService { get { throw new NotSupportedException(); } }

        public Chemical TargetChemical { get => _targetChemical; set => _targetChemical = value; }

        public bool IsTimeOut { get => _timeout; set => _timeout = value; }

        public int MaxProgress { get => _maxProgress; set => _maxProgress = value; }

        public int ProgressLevel { get => _progressLevel; set => _progressLevel = value; }

        public bool MeaningfulProgress { get => _meaningfulProgress; set => _meaningfulProgress = value; }

        public DateTime StartedAt { get => _timeStamp; }

        public string Caption { get => _caption; }

        public IToolboxUser User { get => _user; }

        public string Status { get => _status; set => _status = value; }

        public ITbCancellationToken TbToken { get { return _cancellationToken; } }

        public ITbObjectCatalog ObjectCatalog { get => _tbObjectCatalog; set => _tbObjectCatalog = value; }

        /// <summary>
        /// The server parses the supplied SMILES and reports parse trouble through problem. The
        /// canonical SMILES and the substance type are then taken from the parsed result, so the
        /// returned chemical carries the server's id and canonical form rather than the input
        /// string.
        /// </summary>
        public Chemical CreateChemical(string nonCanonicSmiles, out string problem)
        {
            Toolbox.General.Server.IChem chem = _tbServer.CreateChem(nonCanonicSmiles, User, out problem);
            string canonicSmiles = _tbServer.GetSmiles(chem);
            Toolbox.General.Chemical.SubstanceType type = _tbServer.GetSubstanceType(chem, User);
            return new Chemical(chem.Id, Toolbox.General.Chemical.SubstanceTypeHelper.ToChemicalType(type), canonicSmiles);
        }

        /// <summary>
        /// Builds the chemical through the same server calls as the overload above.
        /// </summary>
        public Chemical CreateChemical(long cas, string nonCanonicSmiles, IEnumerable<string> names, out string problem)
        {
            Toolbox.General.Server.IChem chem = _tbServer.CreateChem(nonCanonicSmiles, User, out problem);
            string canonicSmiles = _tbServer.GetSmiles(chem);
            Toolbox.General.Chemical.SubstanceType type = _tbServer.GetSubstanceType(chem, User);
            return new Chemical(chem.Id, Toolbox.General.Chemical.SubstanceTypeHelper.ToChemicalType(type), canonicSmiles);
        }

        /// <summary>
        /// The new task starts with its own caption, progress limit and start time, and its
        /// ProgressLevel starts at zero. It observes the same underlying cancellation token as this
        /// task, so cancelling either one cancels both. Status, TargetChemical and ObjectCatalog
        /// are not carried over.
        /// </summary>
        public ITbInitTask CreateSubTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress)
        {
            var subTask = new ClientWorkTask(subTaskCaption, _condition, ((ClientCancellationToken)TbToken).Token, User, _tbClient, _tbServer, subTaskMaxProgress, meaningfulProgress);

            return subTask;
        }

        /// <summary>
        /// Same construction as CreateSubTask, returned through the broader work-task interface.
        /// </summary>
        public ITbWorkTask CreateSubWorkTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress)
        {
            var subTask = new ClientWorkTask(subTaskCaption, _condition, ((ClientCancellationToken)TbToken).Token, User, _tbClient, _tbServer, subTaskMaxProgress, meaningfulProgress);

            return subTask;
        }

        public void Dispose()
        {
        }

        public void LogException(Exception exception)
        {
        }

        /// <summary>
        /// Adds one per finished item with no cap against MaxProgress. For example, with
        /// MaxProgress 10, three calls give a ProgressLevel of 3.
        /// </summary>
        public void WorkItemDone()
        {
            ProgressLevel++;
        }
    }
}
