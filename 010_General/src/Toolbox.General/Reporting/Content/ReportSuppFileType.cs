/*
 * Serializable supplementary file format, with Unknown as zero.
 */
using System;

namespace Toolbox.General.Reporting.Content
{
    [Serializable]
    public enum ReportSuppFileType { Unknown, PDF, Excel, Word }
}
