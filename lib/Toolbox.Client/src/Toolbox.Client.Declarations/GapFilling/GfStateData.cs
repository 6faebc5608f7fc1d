using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// A state of a gap filling list: its descriptors (each described by an XML configuration node) and its structures.
    /// </summary>
    public class GfStateData
    {
        public GfStateDescriptors Descriptors { get; } = new GfStateDescriptors();

        public GfStateStructures Structures { get; } = new GfStateStructures();

        /// <summary>
        /// Takes the changed configuration nodes of the descriptors (matched by their name).
        /// </summary>
        public void ApplyDescriptorConfigChanges(IEnumerable<UpdateDescriptorConfigurationNodeMessageArgs> changes)
        {
            foreach (var change in changes)
            {
                var descriptor = Descriptors.DescriptorMetaDataImplementations.FirstOrDefault(d => d.Name == (string)change.NewValue.Element(PredefinedXmlNodes.NAME));
                if (descriptor != null)
                {
                    descriptor.XmlNode = change.NewValue;
                }
            }
        }
    }

    /// <summary>
    /// The descriptors of a state.
    /// </summary>
    public class GfStateDescriptors
    {
        public List<DescriptorMetaData> DescriptorMetaDataImplementations { get; private set; } = new List<DescriptorMetaData>();

        /// <summary>
        /// Gets the service that converts the descriptors to the units chosen for their quantities..
        /// </summary>
        public DescriptorHandlingService DescriptorHandlingService { get; } = new DescriptorHandlingService();

        public void RewriteDescriptors(IEnumerable<DescriptorMetaData> descriptors) => DescriptorMetaDataImplementations = descriptors.ToList();
    }

    /// <summary>
    /// The structures of a state: the label of their identifiers and the identifiers.
    /// </summary>
    public class GfStateStructures
    {
        public string CompoundIDLabel { get; set; } = "CAS";

        public List<CompoundIdentity> ChemicalIdentifiers { get; } = new List<CompoundIdentity>();
    }

    /// <summary>
    /// The identifier of a chemical of a state.
    /// </summary>
    public class CompoundIdentity
    {
        public CompoundIdentity(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; }

        public override string ToString() => Identifier;
    }

    /// <summary>
    /// A descriptor of a state: its XML configuration node (name, quantity type, unit) and the quantity selection it allows.
    /// </summary>
    public class DescriptorMetaData
    {
        public DescriptorMetaData(XElement xmlNode, string quantitySelectionNode)
        {
            XmlNode = xmlNode;
            QuantitySelectionNode = quantitySelectionNode;
        }

        public XElement XmlNode { get; set; }

        public string QuantitySelectionNode { get; }

        public string Name => (string)XmlNode.Element(PredefinedXmlNodes.NAME);

        /// <summary>
        /// The text of the child node (the value at <paramref name="index"/> of a node holding several).
        /// </summary>
        public string GetStringValue(int index, string node) => XmlNode.Elements(node).Skip(index).FirstOrDefault()?.Value;
    }

    /// <summary>
    /// Converts the descriptors of a state to other units.
    /// </summary>
    public class DescriptorHandlingService
    {
        /// <summary>
        /// The descriptors with the unit of each set to the unit chosen for its quantity.
        /// </summary>
        public IEnumerable<DescriptorMetaData> TransformAllDescriptors(GfStateDescriptors descriptors, IList<(XDocument Selection, string[] Units)> units)
        {
            var result = new List<DescriptorMetaData>();
            var all = descriptors.DescriptorMetaDataImplementations;
            for (var i = 0; i < all.Count; i++)
            {
                var node = new XElement(all[i].XmlNode);
                if (i < units.Count && units[i].Units.Length > 0)
                {
                    node.SetElementValue(PredefinedXmlNodes.UNIT, units[i].Units[0]);
                }

                result.Add(new DescriptorMetaData(node, all[i].QuantitySelectionNode));
            }

            return result;
        }
    }

    /// <summary>
    /// The names of the nodes of a descriptor's configuration.
    /// </summary>
    public static class PredefinedXmlNodes
    {
        public const string NAME = "Name";
        public const string QUANTITYTYPE = "QuantityType";
        public const string UNIT = "Unit";
    }

    /// <summary>
    /// A descriptor's configuration node changed.
    /// </summary>
    public class UpdateDescriptorConfigurationNodeMessageArgs
    {
        public XElement NewValue { get; set; }

        public ChangeOrigin Origin { get; set; }
    }

    /// <summary>
    /// Who changed a configuration.
    /// </summary>
    public enum ChangeOrigin
    {
        User,
        Program
    }
}

namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// Reading the configuration nodes of descriptors.
    /// </summary>
    public static class XmlNodeExtensions
    {
        /// <summary>
        /// The child node of that name, or null.
        /// </summary>
        public static System.Xml.Linq.XElement GetChildNode(this System.Xml.Linq.XElement node, string name) => node.Element(name);
    }
}
