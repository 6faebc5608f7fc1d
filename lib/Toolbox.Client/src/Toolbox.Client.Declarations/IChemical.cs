using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.Substance;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A chemical of a chemical list.
    /// </summary>
    public interface IChemical : ITypedChemical
    {
        Guid Id { get; }

        /// <summary>
        /// Gets the reference of the chemical in the session.
        /// </summary>
        ChemicalRef ChemRef { get; }

        CasNumber Cas { get; }

        IReadOnlyList<string> Names { get; }

        IDocument Document { get; }

        /// <summary>
        /// Gets the list the chemical was taken from.
        /// </summary>
        IChemicalList List { get; }
    }
}
