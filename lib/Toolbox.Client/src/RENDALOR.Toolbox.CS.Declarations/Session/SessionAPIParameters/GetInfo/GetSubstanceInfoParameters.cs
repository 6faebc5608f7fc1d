using Toolbox.Client.Declarations;
using Toolbox.General;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// The conditions a session task runs under: the stereo mode of the document.
    /// </summary>
    public class TaskCondition
    {
        public TaskCondition(StereoMode stereoMode)
        {
            StereoMode = stereoMode;
        }

        public StereoMode StereoMode { get; }
    }
}

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for the identity and composition of a chemical.
    /// </summary>
    public class GetSubstanceInfoParameters : SessionBasicParameters
    {
        public GetSubstanceInfoParameters(IChemical chemical, TaskCondition condition)
        {
            Chemical = chemical;
            Condition = condition;
        }

        public IChemical Chemical { get; }

        public TaskCondition Condition { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetSubstanceInfoParameters"/>.
    /// </summary>
    public class GetSubstanceInfoResult : SessionBasicResult
    {
        public SubstanceInfo SubstanceInfo { get; set; }
    }
}
