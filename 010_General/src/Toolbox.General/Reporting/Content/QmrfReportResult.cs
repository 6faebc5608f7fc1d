/*
 * Bundles report content with the current report URL and an optional message that blocks saving
 * when there is no QMRF. Content is fixed after construction, while Url and the message stay
 * settable.
 */
using System;

namespace Toolbox.General.Reporting.Content
{
    [Serializable]
    public class QmrfReportResult
    {
        private ReportContent _content = new ReportContent();
        private string _url;        //current report URL
        private string _noQmrfMessage;  //disables saving when there is no QMRF. It contains a message

        /// <summary>
        /// The default constructor keeps the field initializer's ReportContent, which already holds
        /// one blank entry, and leaves the URL and message null.
        /// </summary>
        public QmrfReportResult() { }

        public QmrfReportResult(ReportContent content, string url, string noQmrfMessage)
        {
            _content = content;
            _url = url;
            _noQmrfMessage = noQmrfMessage;
        }

        public ReportContent Content
        {
            get => _content;
        }

        public string Url
        {
            get => _url;
            set => _url = value;
        }

        public string NoQmrfMessage
        {
            get => _noQmrfMessage;
            set => _noQmrfMessage = value;
        }
    }
}
