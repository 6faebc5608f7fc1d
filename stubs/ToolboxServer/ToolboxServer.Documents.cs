// Stands in for the Toolbox server: the session's documents and lists.
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.ChemicalList;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        private SessionCreateDocumentResult Answer(SessionCreateDocumentParameters parameters)
        {
            var root = new SessionListInfo { Id = _nextId++, ParentId = -1, Caption = parameters.Caption, ListType = ChemListType.Document2D, Chemicals = new List<ChemicalRef>() };
            _documents.Add(root.Id, new SessionDocument { Root = root, StereoMode = parameters.StereoMode });
            return new SessionCreateDocumentResult { DocumentId = root.Id };
        }

        private SessionCloseDocumentResult Answer(SessionCloseDocumentParameters parameters)
        {
            if (!_documents.Remove(parameters.DocumentId))
            {
                return Failed(new SessionCloseDocumentResult(), $"There is no document {parameters.DocumentId}.");
            }

            return new SessionCloseDocumentResult();
        }

        private SessionGetDocumentResult Answer(SessionGetDocumentParameters parameters)
        {
            if (!_documents.TryGetValue(parameters.DocumentId, out var document))
            {
                return Failed(new SessionGetDocumentResult(), $"There is no document {parameters.DocumentId}.");
            }

            return new SessionGetDocumentResult
            {
                Document = Copy(document.Root),
                StereoMode = document.StereoMode,
                Lists = document.Lists.Select(Copy).ToList()
            };
        }

        private SessionCreateSubListResult Answer(SessionCreateSubListParameters parameters)
        {
            if (!_documents.TryGetValue(parameters.DocumentId, out var document))
            {
                return Failed(new SessionCreateSubListResult(), $"There is no document {parameters.DocumentId}.");
            }

            var parentId = parameters.ListId < 0 ? document.Root.Id : parameters.ListId;
            if (parentId != document.Root.Id && document.Lists.All(l => l.Id != parentId))
            {
                return Failed(new SessionCreateSubListResult(), $"The document has no list {parentId}.");
            }

            if (parameters.IsTemporary)
            {
                return new SessionCreateSubListResult();
            }

            var list = AddList(document, parentId, parameters.ListName, parameters.ListType, parameters.Chemicals);
            list.TargetChemical = parameters.TargetChemical;
            return new SessionCreateSubListResult { ResultListId = list.Id };
        }

        private SessionListInfo AddList(SessionDocument document, int parentId, string caption, ChemListType listType, IEnumerable<ChemicalRef> chemicals)
        {
            var list = new SessionListInfo { Id = _nextId++, ParentId = parentId, Caption = caption, ListType = listType, Chemicals = chemicals.ToList() };
            document.Lists.Add(list);
            return list;
        }

        private static SessionListInfo Copy(SessionListInfo list) => new SessionListInfo
        {
            Id = list.Id,
            ParentId = list.ParentId,
            Caption = list.Caption,
            ListType = list.ListType,
            Chemicals = list.Chemicals.ToList(),
            TargetChemical = list.TargetChemical,
            TargetEndpoint = list.TargetEndpoint,
            CommentRows = list.CommentRows?.ToList()
        };
    }
}
