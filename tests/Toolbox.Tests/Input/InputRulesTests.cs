/*
 * Builds one server record from a mixture component whose minimum lies above its maximum, and
 * checks how the substance helper maps the bounds, units and qualifiers.
 */
using RENDALOR.UI.WPF.Controls.MixtureEditor.Models;
using Toolbox.General.Data;
using Toolbox.Modules.Input;
using Xunit;

namespace Toolbox.Tests.Input
{
    /// <summary>
    /// The rules the input actions rest on: a component's quantities as the substance helper gives them to the server.
    /// </summary>
    public class InputRulesTests
    {
        [Fact]
        public void CreateComponent_KeepsTheRangeUnitAndOrdersTheRange()
        {
            // The minimum 80 lies above the maximum 20, so the call has to put the two in order.
            var record = InputSubstanceHelper.CreateComponent(new MixtureComponent
            {
                Cas = 64175,
                MinValue = 80, MinValueQualifier = ValueQualifier.GreaterThan,
                MaxValue = 20, MaxValueQualifier = ValueQualifier.LessThan,
                TypicalValue = 50, TypicalValueQualifier = ValueQualifier.Equal,
                TypicalUnit = "%", Unit = "mg/kg"
            });

            Assert.Equal((20f, 80f), (record.Min, record.Max));
            Assert.Equal(("%", "mg/kg"), (record.UnitTypical, record.UnitReal));
            // The qualifiers stay in their slots while the values trade places: GreaterThan
            // becomes Greater and LessThan becomes Lower.
            Assert.Equal((DataQualifier.Greater, DataQualifier.Lower, DataQualifier.Equal),
                (record.ProportionRealMinQualifier, record.ProportionRealMaxQualifier, record.ProportionTypicalQualifier));
        }
    }
}
