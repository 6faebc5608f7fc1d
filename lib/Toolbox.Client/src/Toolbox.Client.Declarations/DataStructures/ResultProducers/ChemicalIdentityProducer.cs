/*
 * Presents a chemical's identity facts as result rows under a fixed "Structure info" path, fetched
 * from the session whenever results are read. A ChemicalIdentityProducer sends the session the
 * chemical's Guid and the name of its kind. Each returned value becomes a text result, or a name
 * result for the Name kind. The two subclasses only fix the kind and add the name or CAS row
 * interfaces. These producers have no parent or children, and their negative ids come from the
 * kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical;
using RENDALOR.Tools.IDNumbers;
using Toolbox.Client.Declarations.Remote;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.SubstanceId;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations.DataStructures.ResultProducers
{
    /// <summary>
    /// What a <see cref="ChemicalIdentityProducer"/> gives of a chemical.
    /// </summary>
    public enum ChemicalIdentityKind
    {
        Cas,
        Name,
        Smiles,
        CasSmilesRelation,
        Sources
    }

    /// <summary>
    /// Gives the producers of the chemicals' identity.
    /// </summary>
    public interface IChemicalIdentitySource
    {
        IResultProducer IdentityProducer(ChemicalIdentityKind kind);
    }

    /// <summary>
    /// A row giving the identity of the chemicals (CAS number, names, SMILES, ...) as text, from the session.
    /// </summary>
    public class ChemicalIdentityProducer : ICasProducer
    {
        private readonly ISessionApi _sessionApi;
        private readonly ChemicalIdentityKind _kind;

        public ChemicalIdentityProducer(ISessionApi sessionApi, ChemicalIdentityKind kind)
        {
            _sessionApi = sessionApi;
            _kind = kind;
            // The path and caption use the enum member's name, which is also the kind string sent
            // to the session, so renaming a member changes both.
            FullPath = new[] { "Structure info", kind.ToString() };
        }

        /// <summary>
        /// Ids count down from -1 by enum position, keeping them distinct: Cas -1, Name -2, Smiles
        /// -3, CasSmilesRelation -4, Sources -5.
        /// </summary>
        public int Id => -1 - (int)_kind;

        public int ParentId => -1;

        public IResultProducer Parent => null;

        public IReadOnlyList<string> PathCaptions => FullPath;

        public IEnumerable<IToolboxObjectInfo> DependOnObjects => Enumerable.Empty<IToolboxObjectInfo>();

        public IReadOnlyList<ITreeNode> ChildTreeNodes => Array.Empty<ITreeNode>();

        public ResultFilterType ResultsFilter => ResultFilterType.Off;

        public string Caption => _kind.ToString();

        public IReadOnlyList<string> FullPath { get; }

        public IReadOnlyList<IResultProducer> ChildNodes => Array.Empty<IResultProducer>();

        public List<string> RelevantDataSources { get; set; }

        public IEnumerable<ToolboxResult> GetResults(IChemical chemical, bool aggregatedData = false)
        {
            // As an iterator, the method makes this session call only when the results are first
            // enumerated, and again on every further enumeration.
            var result = _sessionApi.ExecuteSessionMethod<GetChemicalIdentityParameters, GetChemicalIdentityResult>(
                new GetChemicalIdentityParameters(chemical.Id, _kind.ToString()));
            // A failed call yields an empty sequence rather than throwing.
            if (!result.Success)
            {
                yield break;
            }

            foreach (var text in result.Values)
            {
                // A name value becomes a ChemicalNameResult whose single name is that text; the
                // other kinds yield plain text results.
                yield return _kind == ChemicalIdentityKind.Name ? new ChemicalNameResult { Text = text, Names = new[] { text } } : new ToolboxTextResult { Text = text };
            }
        }

        /// <summary>
        /// The statistic counts every chemical of the list, whether or not it has a value.
        /// </summary>
        public NodeStatistic GetNodeStatistic(IChemicalList list) => new NodeStatistic(list.Count);

        /// <summary>
        /// Reads the CAS number from the chemical itself rather than from the session.
        /// </summary>
        public CasNumber GatCasNumber(IChemical chemical) => chemical.Cas;
    }

    /// <summary>
    /// The row of the chemicals' names, each name a <see cref="ChemicalNameResult"/>.
    /// </summary>
    public class ChemicalNameIdentityProducer : ChemicalIdentityProducer, ITreeNodeChemicalName
    {
        /// <summary>
        /// The base constructor fixes the kind to Name, so GetResults yields ChemicalNameResult
        /// values.
        /// </summary>
        public ChemicalNameIdentityProducer(ISessionApi sessionApi)
            : base(sessionApi, ChemicalIdentityKind.Name)
        {
        }
    }

    /// <summary>
    /// The row of the chemicals' CAS numbers.
    /// </summary>
    public class CasIdentityProducer : ChemicalIdentityProducer, ITreeNodeCasNumber
    {
        /// <summary>
        /// The base constructor fixes the kind to Cas.
        /// </summary>
        public CasIdentityProducer(ISessionApi sessionApi)
            : base(sessionApi, ChemicalIdentityKind.Cas)
        {
        }
    }
}
