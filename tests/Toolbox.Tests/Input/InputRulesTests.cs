using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
using RENDALOR.UI.WPF.Controls.MixtureEditor.Models;
using Toolbox.Client;
using Toolbox.Client.Declarations.Events;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.Modules.Input;
using Xunit;

namespace Toolbox.Tests.Input
{
    /// <summary>
    /// The rules the input jobs rest on: a component's quantities, the caption a list tells, the events that fill the document tree
    /// </summary>
    public class InputRulesTests
    {
        [Fact]
        public void CreateComponent_KeepsTheRangeUnitAndOrdersTheRange()
        {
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
            Assert.Equal((DataQualifier.Greater, DataQualifier.Lower, DataQualifier.Equal),
                (record.ProportionRealMinQualifier, record.ProportionRealMaxQualifier, record.ProportionTypicalQualifier));
        }

        [Fact]
        public async Task RenamedList_TellsItsNewCaption()
        {
            var client = new ToolboxClient(new ToolboxServer.ToolboxServer());
            var document = await client.CreateNewDocumentAsync("Rules", StereoMode.IgnoreStereo);
            var list = await client.SearchByCasAsync(document, 64175);
            var changed = new List<string>();
            list.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            await client.RenameChemicalListAsync(list, "Ethanol");

            Assert.Equal("Ethanol", list.Caption);
            Assert.Contains(nameof(list.Caption), changed);
        }

        [Fact]
        public async Task RenamedDocument_TellsItsNewCaption()
        {
            var client = new ToolboxClient(new ToolboxServer.ToolboxServer());
            var document = await client.CreateNewDocumentAsync("Rules", StereoMode.IgnoreStereo);

            // as the document tree's Rename does (MP_DOC_Rename): the list id -1 is the document itself
            await client.ExecuteSessionActionAsync<SessionRenameListParameters, SessionRenameListResult>("Rename document", document, document,
                new SessionRenameListParameters(-1, document.Id, "Alcohols"), true);

            Assert.Equal("Alcohols", document.Caption);
        }

        [Fact]
        public async Task ListWithoutTargetEndpoint_HasOneWithNoRowForTheEndpointDialog()
        {
            var client = new ToolboxClient(new ToolboxServer.ToolboxServer());
            var document = await client.CreateNewDocumentAsync("Rules", StereoMode.IgnoreStereo);
            var list = await client.SearchByCasAsync(document, 64175);

            // Define target endpoint (ConfigureChemicalList) reads the list's endpoint and its relevant rows
            Assert.Null(list.TargetEndpoint.Producer);
            Assert.Empty(list.TargetEndpoint.RelevantProducers);
        }

        [Fact]
        public async Task ListsAddedAndRemoved_AreToldForTheDocumentTree()
        {
            var client = new ToolboxClient(new ToolboxServer.ToolboxServer());
            var document = await client.CreateNewDocumentAsync("Rules", StereoMode.IgnoreStereo);
            var told = new List<(ListOperation, string)>();
            client.ListStateChanged += (s, e) => told.Add((e.Operation, e.ChemicalList.Caption));

            var list = await client.SearchByCasAsync(document, 71432);
            await client.DeleteChemicalListAsync(list);

            Assert.Equal(new[] { (ListOperation.Add, "CAS 71-43-2"), (ListOperation.Remove, "CAS 71-43-2") }, told);
            Assert.Empty(document.ChildLists);
        }
    }
}
