using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    /// <summary>Searches chemicals by CAS number.</summary>
    public interface ISearchByCASDialog : ISearchByDialogBase
    {
    }

    /// <summary>Searches chemicals by name.</summary>
    public interface ISearchByNameDialog : ISearchByDialogBase
    {
    }

    /// <summary>Searches chemicals by one of their further identifiers.</summary>
    public interface ISearchByCustomIdDialog : ISearchByDialogBase
    {
    }

    /// <summary>Searches chemicals by an IUCLID id.</summary>
    public interface ISearchByIUCLIDIdDialog : ISearchByDialogBase
    {
    }

    /// <summary>Searches chemicals by a structure drawn; its result is that of a substructure search.</summary>
    public interface ISearchByDepictionDialog
    {
        /// <summary>
        /// Unlike the other search dialogs, this one does not extend ISearchByDialogBase. Its
        /// result is the session's SMARTS search result type.
        /// </summary>
        SessionSmartsSearchResult SearchResult { get; }
    }
}
