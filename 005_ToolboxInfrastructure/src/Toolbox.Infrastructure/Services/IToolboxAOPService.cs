using RENDALOR.Toolbox.CS.Declarations.Results;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Services
{
    /// <summary>
    /// Links gap filling results, producers and chemicals with AOP handling, for UI and scripting
    /// use.
    /// </summary>
    public interface IToolboxAOPService
    {
        /// <summary>
        /// Read-only; callers can check it before relying on the state set by Activate or
        /// SetTarget.
        /// </summary>
        bool HasActiveAOP { get; }

        /// <summary>
        /// This is meant to be used from a UI gap filling context, this will set the current RENDALOR.Toolbox.AOPTargetInstance
        /// and en RENDALOR.Toolbox.CS.IChemProfiler and RENDALOR.Toolbox.CS.ChemicalInstance, with this context being informed
        /// the <ref>object</ref> would respond accordingly. The <paramref name="producer"/> and the <paramref name="targetChemical"/>
        /// should correspond to the context of this 'engagement' 
        /// </summary>
        void Activate(IResultProducer producer, IChemical targetChemical);

        /// <summary>
        /// For UI gap filling context, this will set a RENDALOR.Toolbox.AOPTargetInstance as in RENDALOR.Toolbox.AOPTargetInstance.ActiveChemicalID
        /// for a given chemical - this will internally execute a query for the chemical Toolbox ID. 
        /// For RENDALOR.Toolbox.AOP.Simulators, RENDALOR.Toolbox.AOPTargetInstance.GetActive of this instance will return the
        /// '<ref>RENDALOR.Toolbox.CS.ChemicalInstance</ref> representations of both this target <ref>IChemical</ref> and
        /// those that it has active interactions with (for those that support these) - otherwise this returns the tagetted chemical only.
        /// </summary>
        /// <param name="chemical"></param>
        void SetTarget(IChemical chemical);

        /// <summary>
        /// For UI/scripting use, this will return whether the chemical has an AOP available, for chemicals in question, this will attempt
        /// to resolve to a TBID and call gap filling associated js client method of the same name - this react accordingly if the method
        /// on the client has not been created '<ref>P:RENDALOR.Toolbox.CS.IChemicalInfoJSClient.ChemicalHasActiveAOP</ref>'
        /// </summary>
        /// <param name="producer"></param>
        bool ProducerHasAOP(IResultProducer producer);

        /// <summary>
        /// Takes the result together with the chemical and the producer it belongs to, so all three
        /// must match.
        /// </summary>
        void UseResult(ToolboxResult result, IChemical chemical, IResultProducer producer);
    }
}
