/*
 * Checks how endpoint positions are built and turned into other forms. A rigid path is split from
 * delimited text and compared without regard to case, including prefix containment. A description
 * collects string and numeric metadata. A designation is a path plus a description, and it has to
 * survive a REF-21 round trip along with its supporting designations. Descriptions also merge and
 * intersect after unit conversion, and a designation becomes a data point query that splits the
 * path, endpoint, text metadata and qualified ranges into separate parts.
 */
using System.Linq;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Extensions;
using Toolbox.General.Helper;
using Toolbox.General.Metadata;
using Xunit;

namespace Toolbox.Tests.General
{
    /// <summary>Endpoint positions: rigid paths, descriptions (metadata) and their REF-21 and query forms.</summary>
    public class EndpointPathTests
    {
        /// <summary>
        /// A two-level path that becomes a folder and a leaf in the query test.
        /// </summary>
        private static readonly string[] AquaticPath = { "Ecotoxicological Information", "Aquatic Toxicity" };

        [Fact]
        public void RigidPath_ParsesDelimitedTextAndComparesIgnoringCase()
        {
            // With no delimiter given, the text is split on '#'.
            var path = new RigidPath("Human Health Hazards#Genetic Toxicity#Gene mutation");

            Assert.Equal(new[] { "Human Health Hazards", "Genetic Toxicity", "Gene mutation" }, path);
            // The key lower-cases each part and joins the parts with " | ".
            Assert.Equal("human health hazards | genetic toxicity | gene mutation", path.PathKey);
            // A different delimiter and different casing still give an equal path.
            Assert.True(path == new RigidPath("HUMAN HEALTH HAZARDS/genetic toxicity/Gene Mutation", '/'));
            // Contains holds for a prefix of the path, but a shorter path does not contain a
            // longer one.
            Assert.True(path.Contains(new RigidPath("Human Health Hazards#genetic toxicity")));
            Assert.False(new RigidPath("Human Health Hazards").Contains(path));
        }

        [Fact]
        public void REF21_EncodeThenDecode_GivesTheSameDesignations()
        {
            var description = new Description();
            description.AddStringMetaData("Endpoint", "EC50");
            description.AddStringMetaData("Test organisms (species)", new[] { "Daphnia magna", "Daphnia pulex" });
            description.AddNumericalMetaData("Duration", new ToolboxData(48, DataQualifier.None, TestUnits.Unit("h")));
            // A closed range with no value of its own, running from 1 to 2.5 mg/L.
            description.AddNumericalMetaData("Concentration",
                new ToolboxData(null, DataQualifier.ClosedRange, TestUnits.Unit("mg/L"), 1, DataQualifier.None, 2.5, DataQualifier.None));
            var target = new Designation(AquaticPath, description);
            // A supporting designation with an empty description still has to round-trip.
            var supporting = new Designation(new[] { "Physical Chemical Properties", "Water Solubility" }, new Description());

            string ref21 = target.ToREF21(new[] { supporting });

            // The encoded text opens with the target path joined by '#'.
            Assert.StartsWith("REF-21 [Ecotoxicological Information#Aquatic Toxicity#", ref21);
            Assert.True(DesignationHelper.TryParseREF21(ref21, out DesignationOrdered decoded, out var decodedSupporting));
            // Both designations are compared with Equals against the decoded ones, not as text.
            Assert.True(decoded.Equals(target));
            Assert.True(decodedSupporting.Single().Equals(supporting));
        }

        [Fact]
        public void Description_AppendMergesTextsAndNumbersInTheFirstUnit()
        {
            var first = new Description();
            first.AddStringMetaData("Strain", "TA 98");
            first.AddNumericalMetaData("Concentration", new ToolboxData(1, DataQualifier.None, TestUnits.Unit("g/L")));
            var second = new Description();
            second.AddStringMetaData("Strain", "TA 100");
            second.AddNumericalMetaData("Concentration", new ToolboxData(3000, DataQualifier.None, TestUnits.Unit("mg/L")));

            // Strains merge into one multi-value entry, and the second concentration is converted
            // into the first one's unit.
            first.AppendDescription(second);

            var strains = Assert.IsAssignableFrom<IMultiValueStringMetaData>(first.StringDescription["Strain"]);
            // The values are sorted before comparing, so their stored order does not matter.
            Assert.Equal(new[] { "TA 100", "TA 98" }, strains.Values.OrderBy(v => v));
            var concentration = (IData)first.ValueDescription["Concentration"];
            Assert.Equal("g/L", concentration.Unit.Unit); // 3000 mg/L = 3 g/L widens 1 g/L to the range 1 - 3 g/L
            // The merged range has no single value of its own.
            Assert.Null(concentration.OwnValue);
            Assert.Equal(1.0, concentration.MinValue.Value, 12);
            Assert.Equal(3.0, concentration.MaxValue.Value, 12);
        }

        [Fact]
        public void Description_IntersectKeepsWhatBothHoldAfterUnitConversion()
        {
            var first = new Description();
            first.AddStringMetaData("Endpoint", "EC50");
            first.AddStringMetaData("Strain", "TA 98");
            first.AddNumericalMetaData("Duration", new ToolboxData(48, DataQualifier.None, TestUnits.Unit("h")));
            var second = new Description();
            second.AddStringMetaData("Endpoint", "ec50");
            second.AddStringMetaData("Strain", "TA 100");
            second.AddNumericalMetaData("Duration", new ToolboxData(2, DataQualifier.None, TestUnits.Unit("d")));

            // Endpoint survives although the casing differs, and Duration survives because 2 d
            // equals 48 h. Strain is dropped because TA 98 and TA 100 differ.
            IDescription common = first.Intersect(second);

            // The common names keep the first description's order.
            Assert.Equal(new[] { "Endpoint", "Duration" }, common.AllNames);
        }

        [Fact]
        public void Designation_ToDataPointQuery_HoldsPathEndpointTextAndQualifiedRange()
        {
            var description = new Description();
            description.AddStringMetaData("Endpoint", "EC50");
            description.AddStringMetaData("Test type", "Static");
            description.AddNumericalMetaData("Concentration",
                new ToolboxData(null, DataQualifier.None, TestUnits.Unit("mg/L"), 1, DataQualifier.Circa, 2, DataQualifier.LessOrEqual));

            DataPointQuery query = new Designation(AquaticPath, description).ToDataPointQuery();

            // The path becomes a nested tree, with the folder at the top and the endpoint node
            // under the leaf.
            PathTreeNode folder = Assert.Single(query.DataPath);
            Assert.Equal(AquaticPath[0], folder.Name);
            PathTreeNode leaf = Assert.Single(folder.Children);
            Assert.Equal(AquaticPath[1], leaf.Name);
            Assert.Equal("EC50", Assert.IsType<EndpointTreeNode>(Assert.Single(leaf.Children)).Name);
            // The endpoint goes into the tree rather than the text metadata, so Test type is the
            // only text query.
            TextQuery text = Assert.Single(query.TextMetadata);
            Assert.Equal(("Test type", "Static"), (text.Name, Assert.Single(text.Values).Label));
            ExperimentalValueQuery value = Assert.Single(query.Descriptors).Value;
            // Circa keeps its name, while LessOrEqual becomes LowerOrEqual.
            Assert.Equal((DataQuery.QualifierType.Circa, 1.0), (value.MinValue.Qualifier, value.MinValue.Value));
            Assert.Equal((DataQuery.QualifierType.LowerOrEqual, 2.0), (value.MaxValue.Qualifier, value.MaxValue.Value));
            // No mean is set because the data has no value of its own.
            Assert.Null(value.MeanValue);
            // The query stores the unit in a form that TestUnits.Group resolves back to mg/L.
            Assert.Equal("mg/L", TestUnits.Group.Unit(value.Unit).Unit);
        }
    }
}
