using System;
using System.Collections.Generic;
namespace Toolbox.General.System
{
    /// <summary>
    /// List of methods to be available in the intepreter and restrictor
    /// </summary>
    [ToolboxClientModule(true, true, "Smiles interpreter")]
    [ToolboxServerModule(true, true, "Smiles interpreter")]
    public interface IToolboxSmilesIntepreter : IToolboxModule, IToolboxModuleAbout
    {
        /// <summary>
        /// Is container of stereo information
        /// </summary>
        /// <param name="smiles">Given smiles</param>
        bool ContainsStereo(string smiles);

        /// <summary>
        /// Is stereo smiles
        /// </summary>
        /// <param name="smiles">Given smiles</param>
        bool IsStereoSmiles(string smiles);

        /// <summary>
        /// Is containing a "." disconnecting structure
        /// </summary>
        /// <param name="smiles">Given smiles</param>
        bool IsMixture(string smiles);

        /// <summary>
        /// Is polymeric and contain "[*]"
        /// </summary>
        /// <param name="smiles">Given smiles</param>
        bool IsPolymer(string smiles);

        /// <summary>
        /// If smiles is inorganic compound
        /// </summary>
        /// <param name="smiles">Smiles</param>
        bool IsInorganic(string smiles);

        /// <summary>
        /// Contains [*] or |\[.\]|
        /// </summary>
        /// <param name="smiles">Given smiles</param>
        bool IsRadical(string smiles);

        /// <summary>
        /// Returns the total charge of the structure
        /// </summary>
        int TotalCharge(string smiles);

        /// <summary>
        /// In case of aromatic, convert to kekulies alternates (C1=CC2=CC=CC=C2C=C1).
        /// </summary>
        /// <param name="smiles">The smiles</param>
        string ToKekuleForm(string smiles);

        /// <summary>
        /// In case of aromatic, convert to kekulies alternates (C1=CC2=CC=CC=C2C=C1).
        /// </summary>
        /// <param name="smiles">The smiles</param>
        /// <returns></returns>
        string ToOasisKekuleForm(string smiles);

        /// <summary>
        /// Format A to canonicalized smiles
        /// </summary>
        string Unify(string smiles);

        /// <summary>
        /// Collapse the smiles to 2D.
        /// Remove any stereo. 
        /// </summary>
        string UnifyTo2D(string smiles);

        /// <summary>
        /// Obtain a component list, as an string vector
        /// by split the array
        /// </summary>
        IReadOnlyList<string> SmilesToMixture(string smiles);

        /// <summary>
        /// Obtain the list of component by spliting
        /// them into an array of string and detect
        /// if they are followed by a qunatity
        /// </summary>
        /// <param name="smiles"></param>
        IReadOnlyList<(string, string, float?)> SmilesToMixtureWithQuantity(string smiles);


        /// <summary>
        /// This is the only member here that can report a problem with a SMILES string; the other
        /// methods return plain bool, int, string or list results. A handler attached to this event
        /// is referenced by the interpreter until it is removed, so a short-lived subscriber should
        /// unsubscribe, or it stays reachable for as long as the interpreter lives. The interface
        /// is marked as both a client and a server module, so subscribers on either side attach to
        /// their own interpreter instance.
        /// </summary>
        event EventHandler<SmilesErrorEventArgs> Error; 
    }
}
