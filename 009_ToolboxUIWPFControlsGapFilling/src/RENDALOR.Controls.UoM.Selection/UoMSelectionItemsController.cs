using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace RENDALOR.Controls.UoM.Selection
{
    /// <summary>
    /// Chooses items of a kind (quantities).
    /// </summary>
    public interface ISelectionController<T>
    {
        IReadOnlyList<T> Items { get; }
    }

    /// <summary>
    /// A quantity (mass, concentration, ...) whose unit is chosen.
    /// </summary>
    public class Quantity
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// The units chosen for the quantities of an XML quantity selection: quantity type -> unit.
    /// </summary>
    public class UoMSelectionItem
    {
        public Dictionary<string, string> SelectedUnitKinds { get; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// Offers the quantities of an XML quantity selection (each &lt;Quantity Type=".." Unit=".."/&gt;) and keeps the unit chosen for each.
    /// </summary>
    public class UoMSelectionItemsController
    {
        private XDocument rootXmlResource;

        public UoMSelectionItemsController(ISelectionController<Quantity> quantities)
        {
            Quantities = quantities;
        }

        public ISelectionController<Quantity> Quantities { get; }

        public XDocument RootXmlResource
        {
            get => rootXmlResource;
            set
            {
                rootXmlResource = value;
                SelectedItem.SelectedUnitKinds.Clear();
                foreach (var quantity in value?.Descendants("Quantity") ?? Enumerable.Empty<XElement>())
                {
                    SelectedItem.SelectedUnitKinds[(string)quantity.Attribute("Type") ?? string.Empty] = (string)quantity.Attribute("Unit") ?? string.Empty;
                }
            }
        }

        public UoMSelectionItem SelectedItem { get; } = new UoMSelectionItem();
    }
}
