/*
 * Root tree node. It is a list model with no parent, and it exposes its list as the IDocument it
 * was built from.
 */
using Toolbox.Client.Declarations;

namespace Toolbox.Modules.Input.Views.DocumentTreeView.Models
{
    public class DocumentModel : ChemicalListModel
    {            
        public IDocument Document => this.List as IDocument;
        
        public DocumentModel(IDocument document, System.Action<ChemicalListModel> map)
            : base(document, null, map) { }
    }
}
