/*
 * Helpers for the endpoint tree. SetTreeHierarchy sends a rigid path and metadata labels as a
 * session action for a document. GetProducerMetadataKey names the metadata a producer was built
 * from. GetEndpointTree flattens root producers into a depth-first list of producer and rigid-path
 * pairs. GetProducerMetadataInformation always returns empty strings for info and unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Localization;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures.ResultProducers.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Metadata;
using Toolbox.Infrastructure.Properties;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DataMatrix;

namespace Toolbox.Infrastructure.Helpers
{
	public static class EndpointTreeHelper
	{
		public static async Task SetTreeHierarchy(IDocument document, IChemicalList list, IEnumerable<string> rigidPath,
			IEnumerable<string> metadataLabels)
		{
			// Both sequences are joined with '#', for example ["A","B"] becomes "A#B", and a null
			// list is sent as id -1.
			var parameters = new SessionUpdateTreeHierarchyParameters(document.Id, list?.Id ?? -1, string.Join("#", rigidPath), string.Join("#", metadataLabels));
			await document.OwnerClient.ExecuteSessionActionAsync<SessionUpdateTreeHierarchyParameters, SessionUpdateTreeHierarchyResult>(Lang.ResourceManager.Translate("Action.TreeHierarchyUpdate"), document, list, parameters, true, null);
		}

		public static string GetProducerMetadataKey(IResultProducer producer)
		{
			switch (producer)
			{
				case ResultProducerFromStringMetaData stringProducer:
					return stringProducer.StringMetaData.Name;
				case ResultProducerFromNumMetaData num:
					return num.NumMetaData.Name;
				case ResultProducerRigidPathData _:
					// Rigid-path producers get the fixed key "Endpoint", and other producer kinds
					// get null.
					return "Endpoint";
				default:
					return null;
			}
		}

		public static void GetProducerMetadataInformation(IResultProducer producer, out string info, out string unit)
		{
			info = "";
			unit = "";
		}

		public static IEnumerable<(IResultProducer producer, IRigidPath path)> GetEndpointTree(IReadOnlyList<IResultProducer> rootProducers)
		{
			var retVal = new List<(IResultProducer producer, IRigidPath path)>();
			foreach (var producer in rootProducers)
			{
				// Roots that are not endpoints are skipped together with their whole subtree.
				if (producer is ITreeNodeEndpoint endpoint)
					AddProducerWithChildren(retVal, (producer, endpoint));
			}
			return retVal;
		}

		private static void AddProducerWithChildren(ICollection<(IResultProducer producer, IRigidPath path)> retVal,
			(IResultProducer producer, ITreeNodeEndpoint endpoint) producerWithEndpoint)
		{
			// The parent is added before its children, so the list is in pre-order.
			retVal.Add(new ValueTuple<IResultProducer, IRigidPath>(producerWithEndpoint.producer, producerWithEndpoint.endpoint.RigidPath));
			foreach (var child in producerWithEndpoint.producer.ChildNodes)
			{
				// Only predefined-endpoint children are followed; any other child and all its
				// descendants are left out.
				if (child is ITreeNodePredefinedEndpoint childEndpoint)
				{
					AddProducerWithChildren(retVal, (child, childEndpoint));
				}
			}

		}
	}
}
