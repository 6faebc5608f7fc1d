namespace RENDALOR.Toolbox.CS.Declarations.Qsars.Layout
{
    /// <summary>
    /// What is saved of a QSAR model made in a gap filling: its QMRF data (caption, ...).
    /// </summary>
    public class ToolboxQsarEditorLayout
    {
        public QmrfData QmrfData { get; set; } = new QmrfData();

        /// <summary>
        /// A copy of <paramref name="other"/> that can be changed on its own.
        /// </summary>
        public static ToolboxQsarEditorLayout CopyFrom(ToolboxQsarEditorLayout other) =>
            new ToolboxQsarEditorLayout { QmrfData = new QmrfData { Caption = other.QmrfData?.Caption } };
    }

    /// <summary>
    /// The QMRF data of a QSAR model.
    /// </summary>
    public class QmrfData
    {
        public string Caption { get; set; }
    }
}
