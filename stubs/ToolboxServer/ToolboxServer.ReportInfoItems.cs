// Stands in for the Toolbox server: the information items that reports can show for a list. Each list offers one
// item for each profiler, one for the calculators and one for the endpoints of the store, and holds the items added to it
// (from the basket, and those of the category report layout made for it).
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Reporting;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        private readonly Dictionary<(int document, int list), List<IInformationItem>> _availableInfoItems = new Dictionary<(int, int), List<IInformationItem>>();
        private readonly Dictionary<(int document, int list), List<IInformationItem>> _listInfoItems = new Dictionary<(int, int), List<IInformationItem>>();

        private GetInfoItemsResult Answer(GetInfoItemsParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            if (list == null)
            {
                return Failed(new GetInfoItemsResult(), $"There is no list {parameters.ListId}.");
            }

            var items = new List<IInformationItem>();
            if (parameters.IncludeAvailable)
            {
                items.AddRange(AvailableInfoItems(parameters.DocumentId, parameters.ListId));
            }

            if (parameters.IncludeListItems)
            {
                items.AddRange(ListInfoItems(parameters.DocumentId, parameters.ListId));
            }

            return new GetInfoItemsResult { InfoItems = items.Select(i => new InfoItemRef(i, list.Id)).ToList() };
        }

        private InfoItemResult Answer(AddInfoItemParameters parameters)
        {
            if (FindList(parameters.DocumentId, parameters.ListId) == null)
            {
                return Failed(new InfoItemResult(), $"There is no list {parameters.ListId}.");
            }

            var items = ListInfoItems(parameters.DocumentId, parameters.ListId);
            items.RemoveAll(i => i.Id == parameters.InfoItem.Id);
            items.Add(parameters.InfoItem);
            return new InfoItemResult();
        }

        private InfoItemResult Answer(UpdateInfoItemParameters parameters)
        {
            if (FindList(parameters.DocumentId, parameters.ListId) == null)
            {
                return Failed(new InfoItemResult(), $"There is no list {parameters.ListId}.");
            }

            foreach (var items in new[] { ListInfoItems(parameters.DocumentId, parameters.ListId), AvailableInfoItems(parameters.DocumentId, parameters.ListId) })
            {
                var index = items.FindIndex(i => i.Id == parameters.InfoItem.Id);
                if (index >= 0)
                {
                    items[index] = parameters.InfoItem;
                    return new InfoItemResult();
                }
            }

            return Failed(new InfoItemResult(), $"The list {parameters.ListId} has no information item {parameters.InfoItem.Id}.");
        }

        private InfoItemResult Answer(RemoveInfoItemParameters parameters)
        {
            if (ListInfoItems(parameters.DocumentId, parameters.ListId).RemoveAll(i => i.Id == parameters.InfoItem.Id) == 0)
            {
                return Failed(new InfoItemResult(), $"The list {parameters.ListId} has no information item {parameters.InfoItem.Id}.");
            }

            return new InfoItemResult();
        }

        private List<IInformationItem> ListInfoItems(int documentId, int listId)
        {
            if (!_listInfoItems.TryGetValue((documentId, listId), out var items))
            {
                _listInfoItems[(documentId, listId)] = items = new List<IInformationItem>();
            }

            return items;
        }

        private List<IInformationItem> AvailableInfoItems(int documentId, int listId)
        {
            if (!_availableInfoItems.TryGetValue((documentId, listId), out var items))
            {
                items = Store.Profilers.Select(p => (IInformationItem)new ChemicalProfileInfoItem(ObjectInfo<ProfilerToolboxObjectInfo>(p), null, false, true))
                    .Append(new CalculatorsValuesInfoItem(Store.Calculators.Select(ObjectInfo<CalculatorToolboxObjectInfo>)))
                    .Append(new ParametersValuesInfoItem(Store.Endpoints.Select(Designation)))
                    .ToList();
                _availableInfoItems[(documentId, listId)] = items;
            }
            return items;
        }
    }
}
