/*
 * Resolves one identifier of a chemical into display text on request. GetDataOnDemand maps the
 * requested SubstanceIdType to a result producer held by the injected chemical list. The list then
 * renders that producer's value for the chemical through the client's result formatter. Known
 * sources are the exception: they skip producers, are fetched by a session action through the
 * client, and are joined into lines.
 */
using System;
using Environment = System.Environment;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.Infrastructure;
using RENDALOR.UI.WPF.Controls.Common;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    public class ChemicalDataProviderOnDemand
    {
        private readonly IChemicalList _chemicalList;
        private readonly IToolboxClient _client;

        /// <summary>
        /// Both dependencies are kept for the lifetime of the instance, and each lookup reads
        /// producers and the formatter from them at call time.
        /// </summary>
        public ChemicalDataProviderOnDemand(IChemicalList chemicalList, IToolboxClient client)
        {
            _chemicalList = chemicalList;
            _client = client;
        }

        public string GetDataOnDemand(IChemical chemical, SubstanceIdType key)
        {
            IResultProducer producer;
            switch (key)
            {
                case SubstanceIdType.Cas:
                    producer = _chemicalList.CasProducer;
                    break;
                case SubstanceIdType.Chemname:
                    producer = _chemicalList.ChemicalNameProducer;
                    break;
                case SubstanceIdType.Smiles:
                    producer = _chemicalList.SmilesProducer;
                    break;
                case SubstanceIdType.QaPairCasSmilesAssoc:
                    producer = _chemicalList.QaCasSmilesRelationProducer;
                    break;
                case SubstanceIdType.IuclidSubstanceType:
                    // This producer is found by its category path rather than read from a fixed
                    // property, so the lookup can come back null, which is handled below.
                    producer = _chemicalList.FindResultProducer(new[] { "Structure info", "Predefined substance type" });
                    break;
                case SubstanceIdType.IuclidSubstanceUid:
                    producer = _chemicalList.FindResultProducer(new[] { "Structure info", "Identity" });
                    break;
                case SubstanceIdType.KnownSources:
                    return GetKnownSources(chemical);
                default:
                    // Any enum value not listed here is rejected instead of producing empty text.
                    throw new ArgumentOutOfRangeException(nameof(key), key, null);
            }

            // Special case - result producer is not mandatory for QASAR
            if (producer == null)
            {
                return ToolboxConstants.ToolboxMessageInvalidResultProducerId;
            }

            var formatter = _client.GetResultFormatter();
            return _chemicalList.GetTextResult(producer, chemical, false, formatter);
        }

        private string GetKnownSources(IChemical chemical)
        {
            var sourceParameters = new GetChemicalSourcesParameters(chemical);
            var sourceResult = _client.ExecuteSessionAction<GetChemicalSourcesParameters, GetChemicalSourcesResult>(sourceParameters);

            if (sourceResult == null)
            {
                return string.Empty;
            }

            // Sources are joined one per line, e.g. sources A and B give "A", a newline, then "B";
            // a missing result gives an empty string instead.
            return string.Join(Environment.NewLine, sourceResult.Sources);
        }
    }
}
