namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    /// <summary>
    /// Shows if a dialog searches by substance related properties such as
    /// cas number or name, or if it allows to select a list of chemicals.
    /// </summary>
    public enum SearchByDialogType
    {
        /// <summary>
        /// The input box converter maps only this value to the CAS input type. Renaming or removing
        /// it changes which dialogs get that box.
        /// </summary>
        SearchByCAS,
        SearchByName,
        /// <summary>
        /// Unlike the other values, this one selects from a list of chemicals instead of searching
        /// by a substance property.
        /// </summary>
        SelectChemicals,
        SearchByCustomId,
        SearchByIUCLIDId
    }

    /// <summary>
    /// Declares all properties necessary to implement a dialog for substance
    /// related search functions. For example, search by CAS, name or other identifier.
    /// </summary>
    public interface ISearchByDialogBase
    {
        /// <summary>
        /// Window title.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// User chemical search request.
        /// </summary>
        SearchResult SearchResult { get; }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <returns></returns>
        bool? ShowDialog();

        /// <summary>
        /// Gets the search caption used to retrieve the search string
        /// from the user. For example, "Please enter the CAS number..."
        /// </summary>
        /// <returns></returns>
        string SearchCaption();
    }
}
