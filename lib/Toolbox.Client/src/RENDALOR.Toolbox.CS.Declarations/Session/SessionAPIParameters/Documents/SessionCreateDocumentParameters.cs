using Toolbox.General;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents
{
    /// <summary>
    /// Creates a new, empty document of the session.
    /// </summary>
    public class SessionCreateDocumentParameters : SessionBasicParameters
    {
        public SessionCreateDocumentParameters(string caption, StereoMode stereoMode)
        {
            Caption = caption;
            StereoMode = stereoMode;
        }

        public string Caption { get; }

        public StereoMode StereoMode { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionCreateDocumentParameters"/>.
    /// </summary>
    public class SessionCreateDocumentResult : SessionBasicResult
    {
        public int DocumentId { get; set; } = -1;
    }
}
