/*
 * Tracks the selected document and chemical list. UpdateListAppearance takes an optional list that
 * defaults to null.
 */
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Views
{
    public interface IDocumentTree
    {
        IDocument SelectedDocument { get; set; }

        IChemicalList SelectedChemicalList { get; set; }
        void UpdateListAppearance(IChemicalList list = null);
        void KeepAlwaysVisible(bool keepVisible);
    }
}
