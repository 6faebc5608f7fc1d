using Toolbox.General.Reporting;

namespace Toolbox.Client.Declarations.Report
{
    /// <summary>
    /// Something that makes new information items of a kind (e.g. a text or an image given by the user).
    /// </summary>
    public interface IToolboxInfoItemProducer
    {
        string Caption { get; }

        string Domain { get; }

        InformationIcon IconType { get; }
    }
}
