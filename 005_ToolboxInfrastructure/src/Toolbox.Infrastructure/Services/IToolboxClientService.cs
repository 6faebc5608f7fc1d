/*
 * Declares the service that exposes the IToolboxClient, a server-lost flag and name lists for each
 * adapter kind plus extra id records. It also finds a ToolboxObjectInfo by name and Type, starts
 * structure queries and updates general options.
 */
using System;
using System.Collections.Generic;

using RENDALOR.Toolbox.CS.Declarations.Target;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

using Toolbox.Client.Declarations;
using Toolbox.General.Substance.Id;
using Toolbox.Infrastructure.Declarations;

namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxClientService
    {
        IToolboxClient Client { get; }

        bool ConfirmOperationWithoutCache();

        /// <summary>
        /// One method covers entering and leaving, chosen by the bool argument.
        /// </summary>
        void EnterCriticalOperation(bool enter);

        bool ServerLost { get; }

        //exported adapters 
        IEnumerable<string> Profilers { get; }

        IEnumerable<string> Metabolisms { get; }

        IEnumerable<string> Calculators { get; }

        IEnumerable<string> Qsars { get; }

        IEnumerable<string> Databases { get; }

        IEnumerable<string> MetaboliteDabases { get; }

        IEnumerable<string> Inventories { get; }

        IEnumerable<IdRecord> AdditionalIds { get; }

        ToolboxObjectInfo GetObjectByName(string name, Type objectType);

        /// <summary>
        /// Both For overloads return an IStructureInfoQuery, one built from a chemical id and one
        /// from a ToolboxUiState.
        /// </summary>
        IStructureInfoQuery For(IChemicalId chemical);

        IStructureInfoQuery For(ToolboxUiState state);

        void UpdateGeneralOptions(RENDALOR.Toolbox.CS.Declarations.Session.GeneralOptions options);

    }
}
