/*
 * Holds report content as a byte array so it can be serialized, along with a caption, description,
 * file type and extension; SuppStreamContent adds a content type. The stream passed in is copied
 * to bytes on construction. Each read of Content wraps those bytes in a new stream at position
 * zero, so callers never share a position. One constructor takes an explicit extension; the other
 * derives it from the file type.
 */
using System;
using System.IO;

namespace Toolbox.General.Reporting.Content
{
    [Serializable]
    public class StreamContent
    {
        //content
        private byte[] _content;

        public readonly string ContentCaption;
        public readonly string ContentDescription;

        public readonly string FileExtension;
        public readonly ReportSuppFileType FileType;

        public StreamContent(MemoryStream content, string contentCaption, string contentDescription, ReportSuppFileType fileType, string fileExtension)
        {
            this.Content = content;
            ContentCaption = contentCaption;
            ContentDescription = contentDescription;
            FileType = fileType;
            FileExtension = fileExtension;

        }

        public StreamContent(MemoryStream content, string contentCaption, string contentDescription, ReportSuppFileType fileType)
        {
            this.Content = content;
            ContentCaption = contentCaption;
            ContentDescription = contentDescription;
            FileType = fileType;

            // Extensions have no leading dot: PDF gives pdf, Excel gives xlsx, Word gives docx,
            // and any other type gives an empty string.
            switch (fileType)
            {
                case ReportSuppFileType.PDF:
                    FileExtension = "pdf";
                    break;
                case ReportSuppFileType.Excel:
                    FileExtension = "xlsx";
                    break;
                case ReportSuppFileType.Word:
                    FileExtension = "docx";
                    break;
                default:
                    FileExtension = "";
                    break;
            }
        }

        public MemoryStream Content
        {
            get
            {
                if (_content != null)
                    return new MemoryStream(_content);
                else
                    return null;
            }
            set
            {
                // ToArray takes the whole stream regardless of its current position. Null is
                // stored as null and read back as null.
                _content = value == null ? null : value.ToArray();
            }
        }
    }

    [Serializable]
    public class SuppStreamContent : StreamContent
    {
        public readonly ReportSuppContentType Type;

        public SuppStreamContent(ReportSuppContentType type, ReportSuppFileType fileType, MemoryStream content, string contentCaption, string contentDescription)
            :
            base(content, contentCaption, contentDescription, fileType)
        {
            this.Type = type;
        }
    }
}
