using System.ComponentModel.Composition;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.Reporting;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The producer of an information item that is a text given by the user (the report basket's "Create new");
    /// <see cref="InformationItemEditService.ProduceInfoItem"/> asks for the text.
    /// </summary>
    [Export(typeof(IToolboxInfoItemProducer))]
    public class UserTextInfoItemProducer : IToolboxInfoItemProducer
    {
        /// <summary>
        /// Gets the name of the kind of item.
        /// </summary>
        public string Caption => "Text";

        /// <summary>
        /// Gets the domain the items are listed under.
        /// </summary>
        public string Domain => "User";

        /// <summary>
        /// Gets the icon of the items.
        /// </summary>
        public InformationIcon IconType => InformationIcon.Text;
    }
}
