using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;

namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// The outcome of making a gap filling state anew: the new state (list) and what it was made from.
    /// </summary>
    public class CreateStateResult
    {
        public bool Success { get; set; } = true;

        public string ErrorMessage { get; set; }

        public object NewState { get; set; }

        public LoadStateOptions NewLoadOption { get; set; }

        /// <summary>
        /// Gets the new state as a gap filling list.
        /// </summary>
        public IGapFillingStateList StateList => NewState as IGapFillingStateList;

        /// <summary>
        /// Throws when the state could not be made.
        /// </summary>
        public void ThrowIfFialed()
        {
            if (!Success)
            {
                throw new System.InvalidOperationException(ErrorMessage);
            }
        }
    }
}
