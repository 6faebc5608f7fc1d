using System;
using System.Collections.Generic;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using RENDALOR.UoM.Options;
using Toolbox.General.Data;
using Toolbox.General.Helper;
using Xunit;

namespace Toolbox.Tests.General
{
    /// <summary>Qualifiers, unit conversion and aggregation of data values (Toolbox.General's data tools).</summary>
    public class DataValueTests
    {
        [Theory]
        [InlineData("<=", false, DataQualifier.LessOrEqual, "≤")] // a sign
        [InlineData("greater", false, DataQualifier.Greater, ">")] // a name of the qualifier
        [InlineData("", false, DataQualifier.None, "")]
        [InlineData("CA", false, DataQualifier.None, "")]          // an IUCLID code, read only when asked
        [InlineData("CA", true, DataQualifier.Circa, "ca.")]
        public void Qualifier_ParsesAndFormats(string text, bool alternative, DataQualifier expected, string formatted)
        {
            DataQualifier qualifier = text.FromString(alternative);
            Assert.Equal(expected, qualifier);
            Assert.Equal(formatted, qualifier.ToText());
        }

        [Fact]
        public void ParsedValue_ConvertsToThePreferredUnitWithItsRange()
        {
            IUnitInfo gL = TestUnits.Unit("g/L");
            Assert.True(UnitOperations.TryParse("1500 mg/L", out double? value, out IUnitInfo unit));
            Assert.Equal(1500, value);
            Assert.Equal("mg/L", unit.Unit);
            var data = new ToolboxData(value, DataQualifier.Greater, unit, 1000, DataQualifier.None, 2000, DataQualifier.None);
            var preferred = new ConversionsOptions();
            preferred.Conversions.Add(new ConvertTo(unit.Family, gL));

            IData converted = data.ToPreferred(preferred, string.Empty);

            Assert.Equal("g/L", converted.Unit.Unit);
            Assert.Equal(DataQualifier.Greater, converted.Qualifier);
            Assert.Equal(1.5, converted.OwnValue.Value, 12);
            Assert.Equal(1.0, converted.MinValue.Value, 12);
            Assert.Equal(2.0, converted.MaxValue.Value, 12);
        }

        [Fact]
        public void Clone_KeepsTheMolecularWeight()
        {
            var prediction = new ToolboxPredictionData(new ToolboxData(2.5, DataQualifier.None, TestUnits.Unit("mg/L")), 1, null, default, false, default);
            var data = new ToolboxPredictionDataMw(prediction, 58.08);

            Assert.Equal(58.08, ((IDataWithMolWeight)data.Clone()).MolWeight);
            Assert.Equal(58.08, ((IDataWithMolWeight)new ToolboxDataWithMolWeight(data).Clone()).MolWeight);
        }

        [Theory]
        [InlineData("Toxicity class", "Highly toxic")] // same number of labels: the label at the same place
        [InlineData("Test result", null)]              // 2 labels against 3: no conversion
        public void QualitativeLabel_ConvertsByPlaceToAnotherFamily(string toFamily, string expected)
        {
            var high = new ToolboxData(null, DataQualifier.None, TestUnits.Group.Unit("Concern level", "High"));
            IUnitInfo to = ((IQualitativeFamily)TestUnits.Group.FamilyByName(toFamily)).Units[0];

            IData converted = high.ConvertData(to, string.Empty);

            Assert.Equal(expected, converted?.Unit.Unit);
        }

        // 1 g/L, 2000 mg/L, 4 g/L and 8000 mg/L are 1, 2, 4 and 8 g/L:
        // mean (1 + 2 + 4 + 8) / 4 = 3.75; geometric mean (1 * 2 * 4 * 8)^(1/4) = 64^(1/4) = 2 * sqrt(2) = 2.828427...;
        // median of an even count: (2 + 4) / 2 = 3
        [Theory]
        [InlineData(DataAggregationType.ArithmeticMean, 3.75)]
        [InlineData(DataAggregationType.GeometricMean, 2.8284271247461903)]
        [InlineData(DataAggregationType.Median, 3.0)]
        public void AggregateData_ConvertsToTheUnitThenAggregates(DataAggregationType type, double expected)
        {
            IUnitInfo gL = TestUnits.Unit("g/L"), mgL = TestUnits.Unit("mg/L");
            var entries = new IScalarData[] { new ScalarData(1, gL), new ScalarData(2000, mgL), new ScalarData(4, gL), new ScalarData(8000, mgL) };

            IScalarData result = ToolboxGeneralDataTools.AggregateData(entries, gL, type, string.Empty);

            Assert.Equal("g/L", result.Unit.Unit);
            Assert.Equal(expected, result.Value.Value, 10);
        }

        // 1 and 8 weighted 2 and 1 (total weight 3): mean (2 * 1 + 1 * 8) / 3 = 10/3;
        // geometric mean exp((2 * ln 1 + 1 * ln 8) / 3) = 8^(1/3) = 2;
        // median: cumulative weights in order 2 (at 1) and 3 (at 8), half the total 1.5 is reached at 1
        [Theory]
        [InlineData(DataAggregationType.ArithmeticMean, 10.0 / 3)]
        [InlineData(DataAggregationType.GeometricMean, 2.0)]
        [InlineData(DataAggregationType.Median, 1.0)]
        public void AggregateValues_Weighted(DataAggregationType type, double expected)
        {
            double? result = ToolboxGeneralDataTools.AggregateValues(new List<double?> { 1, 8 }, type, true, new List<double?> { 2, 1 });

            Assert.Equal(expected, result.Value, 10);
        }

        // Concern level is ordinal (High, Moderate, Low): Low, High, High have the median High;
        // a mean of an ordinal scale is not allowed, so nothing comes out
        [Theory]
        [InlineData(DataAggregationType.Median, "High")]
        [InlineData(DataAggregationType.ArithmeticMean, null)]
        public void AggregateData_OfOrdinalLabels(DataAggregationType type, string expected)
        {
            IUnitInfo Label(string label) => TestUnits.Group.Unit("Concern level", label);
            var entries = new IScalarData[] { new ScalarData(null, Label("Low")), new ScalarData(null, Label("High")), new ScalarData(null, Label("High")) };

            IScalarData result = ToolboxGeneralDataTools.AggregateData(entries, type, string.Empty);

            Assert.Equal(expected, result?.Unit.Unit);
        }

        [Fact]
        public void AggregateData_WithoutAnAggregationRefusesManyValues()
        {
            IUnitInfo gL = TestUnits.Unit("g/L");
            var entries = new IScalarData[] { new ScalarData(1, gL), new ScalarData(2, gL) };

            Exception e = Assert.ThrowsAny<Exception>(() => ToolboxGeneralDataTools.AggregateData(entries, gL, DataAggregationType.None, string.Empty));
            Assert.Contains("(2)", e.Message);
        }
    }
}
