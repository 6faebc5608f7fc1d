/*
 * Resolves an IDesignation to a result producer in a chemical list. It first tries an exact
 * lookup, using the rigid path followed by the string form of each metadata value. If that fails,
 * it looks up the rigid path alone and then walks down that producer's child nodes, one level at a
 * time, towards the closest match. GetMetadataValueString gives the text used for each metadata
 * step in the exact path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Toolbox.General;
using Toolbox.Client.Declarations;
using Toolbox.General.EndpointTree;
using Toolbox.General.Data;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree.Helpers;
using Toolbox.General.Metadata;
using Toolbox.General.EndpointTree.Endpoint;
using System.Windows;

namespace Toolbox.Infrastructure.Helpers
{
    public static class EndpointHelper
    {

	    public static IResultProducer FindExactResultProducer(IDesignation designation,IChemicalList chemList)
	    {
		    // check rigid path
		    var stringPath = designation.RigidPath.ToList();

		    if (designation.Description != null)
		    {
			    // Metadata values follow the rigid path in description order, so the lookup key is
			    // the full path down to the metadata level.
			    stringPath.AddRange(designation.Description.AllMetaData.Select(m => GetMetadataValueString(m)));
		    }
		    return chemList.FindResultProducer(stringPath);
	    }

	    public static IResultProducer GetResultProducer(IDesignation designation, IChemicalList chemList,
		    bool returnBestMatch = false)
	    {
		    var exactProducer = FindExactResultProducer(designation, chemList);

		    if (exactProducer != null) return exactProducer;

		    var producer = chemList.FindResultProducer(designation.RigidPath);

		    // Without a description there is nothing more to match, so the rigid-path producer is
		    // returned, or null if the rigid path was not found.
		    if (designation.Description.IsEmpty() || producer == null)
		    {
			    return producer;
		    }
			return FindClosestProducer(designation, producer.ChildNodes, returnBestMatch);
	    }



	    private static IResultProducer FindClosestProducer(IDesignation designation, IEnumerable<IResultProducer> producers, bool returnBestMatch)
	    {
		    int pos = 0;
		    IResultProducer bestExactMatch = null;

		     // Each pass takes the best-matching endpoint among the current producers. A path or
		     // close-path match descends into its children, an exact match with description
		     // returns it, and any other result returns null.
		     while (true)
		     {
			     var matches = producers.Where(p => p is ITreeNodeEndpoint).Cast<ITreeNodeEndpoint>();
				 var match = EndpointMatchHelper.GetBestMatches(designation, matches).FirstOrDefault();

			     if (match != null)
			     {
					 bestExactMatch = (IResultProducer)match;
			     }
			     else
			     {
				     // For example, if a node matches at the first level but nothing matches among
				     // its children, the first-level node is returned only when returnBestMatch is
				     // true.
				     return returnBestMatch ? bestExactMatch : null;
			     }

			     var matchResult = EndpointMatchHelper.Match(match, designation, out pos);

			     switch (matchResult)
			     {
				     case EndpointPathMatchResult.PathMatch:
				     case EndpointPathMatchResult.ClosePathMatch:
					     break;
				     case EndpointPathMatchResult.ExactMatchWithDescription:
					     return bestExactMatch;
				     default:
					     return null;
				 }

			     producers = bestExactMatch.ChildNodes;
		     }
	    }



	    public static string GetMetadataValueString(IMetaData metadata)
	    {
		    // Null metadata maps to an empty path step.
		    if (metadata == null) return "";

		    if (metadata is IStringMetaData stringMetadata) return stringMetadata.Value;
		    if (metadata is IDataMetaData dataMetadata) return DataValueTools.DataPointText(dataMetadata, new ToolboxFormatOptions((CultureInfo)null), "", out _, true, false, true, "???");

		    var text = metadata.ToString();
		    // Keeps the text after the first '='. For example, "Name=Value" gives "Value", and
		    // text with no '=' is returned whole because IndexOf returns -1 and -1 + 1 is 0.
		    return text.Substring(text.IndexOf('=') + 1);
	    }
	}
}
