/*
 * Plain value holders. UnitValue pairs a value with its unit as text. DescriptorSource adds a name
 * and source, and EndpointSource adds an endpoint and reference; DataPointStructure's lists hold
 * these two types. None of them raise change notifications.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Models
{
    public class UnitValue
    {
        private string unit;
        private string value;
        public string Units
        {
            get => unit;
            set => unit = value;
        }
        public string Value
        {
            get => value;
            // The setter needs "this" because the field has the same name as its implicit value
            // parameter; in the getter, value refers to the field.
            set => this.value = value;
        }
    }

    public class DescriptorSource : UnitValue
    {
        private string name;
        private string source;

        public string Name
        {
            get => name;
            set => name = value;
        }

        public string Source
        {
            get => source;
            set => source = value;
        }
    }

    public class EndpointSource : UnitValue
    {
        private string endpoint;
        private string reference;

        public string Endpoint
        {
            get => endpoint; 
            set => endpoint = value;
        }

        public string Reference
        {
            get => reference;
            set => reference = value;
        }
    }
}
