/*
 * Serializable holder for a caption, a version and a content location, with a copy constructor
 * that reads the three values through IToolboxQmrf. The setters store whatever they are given
 * without checks, so any of the three may be null.
 */
using System;

namespace Toolbox.General.Objects.Qsars
{
    [Serializable]
    public class ToolboxQmrf : UserData, IToolboxQmrf
    {
        private string _caption;
        private Version _version;
        private string _contentLocation;

        public ToolboxQmrf()
        {
        }

        /// <summary>
        /// Copies references as they are; a null other throws before any value is set.
        /// </summary>
        public ToolboxQmrf(IToolboxQmrf other) 
            : this(other.Caption, other.Version, other.ContentLocation)
        {
        }

        public ToolboxQmrf(string caption, Version version, string contentLocation)
        {
            Caption = caption;
            Version = version;
            ContentLocation = contentLocation;
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        public Version Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string ContentLocation
        {
            get { return _contentLocation; }
            set { _contentLocation = value; }
        }
    }
}
