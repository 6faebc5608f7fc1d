/*
 * Models report output as a list of entries, each with a caption, an optional main stream and
 * supplementary streams keyed by type. ReportContent starts with one blank entry, so Default
 * returns that entry until the list is emptied. ReportResult pairs content with restriction
 * counters and prediction descriptions keyed by integer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.Reporting.Content
{
	[Serializable]
	public class ReportContent
	{
		private List<SingleReportContent> _content;

		public ReportContent ()
		{
			_content = new List<SingleReportContent> ();
                        // Adding one entry here makes Default non-null on a new instance. Callers
                        // that want only their own entries must call Clear first.
                        AddContent();
		}

                public List<SingleReportContent> Content
                {
                    set
                    {
                        _content = value;
                    }
                    
                    get
                    {
                        return _content;
                    }
                }

		public SingleReportContent Default()
		{
                    // Returns null once the list is empty, for example after Clear or after
                    // assigning an empty list.
                    return _content.FirstOrDefault();
		}

                public void Clear()
                {
                    _content.Clear();
                }

                //new content
                public SingleReportContent AddContent()
                {
                    // Returns the new entry so the caller can fill in its caption and streams
                    // directly.
                    var x = new SingleReportContent();
                    _content.Add(x);
                    return x;
                }
	}

	[Serializable]
	public class ReportResult
	{
		private ReportContent _content = new ReportContent ();
		public ReportContent Content {
			get {
				return _content;
			}
		}

		public int RestrictedChemicalsCount { get; set; }
		public int RestrictedDataCount { get; set; }

		public bool RestrictionsOccurred {
			get {
				// True if either counter is non-zero. For example, 0 chemicals and 3 data items
				// gives true.
				return RestrictedChemicalsCount !=0 || RestrictedDataCount!=0;
			}
		}

		public Dictionary<int,Toolbox.General.Metadata.Description> PredictionDescriptions
		{
			get{ return _predictionDescriptions;}
			set { _predictionDescriptions = value;}
		}

		Dictionary<int,Toolbox.General.Metadata.Description> _predictionDescriptions = new Dictionary<int, Toolbox.General.Metadata.Description>();
	}

	[Serializable]
	public class SingleReportContent
	{
		private string _caption;
		private StreamContent _mainContent;
		private Dictionary<ReportSuppContentType, SuppStreamContent> _suppContent;

		public SingleReportContent()
		{
			_caption = "";
			// MainContent stays null until it is set, while the supplementary map starts empty, so
			// code that reads MainContent must check it for null.
			_mainContent = null;
			_suppContent = new Dictionary<ReportSuppContentType, SuppStreamContent>();
		}

		public string Caption
		{
			get { return _caption; }
			set { _caption = value; }
		}
	
		public StreamContent MainContent
		{
			get { return _mainContent; }
			set { _mainContent = value; }
		}

		public Dictionary<ReportSuppContentType, SuppStreamContent> SuppContent
		{
			get { return _suppContent; }
			set { _suppContent = value; }
		}
	}
}
