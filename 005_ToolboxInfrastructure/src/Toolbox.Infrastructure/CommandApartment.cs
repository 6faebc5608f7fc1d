namespace Toolbox.Infrastructure
{
    /// <summary>
    /// Each value selects the availability check used in ApartmentCommand.Execute.
    /// </summary>
    public enum CommandApartment
    {
        /// <summary>
        /// Any actions of command you can do.
        /// </summary>
        DefaultApartment = 0,

        /// <summary>
        /// Only one instance of the command can be execute in one time.
        /// </summary>
        DocumentSingleAccessApartment = 1,
        
        /// <summary>
        /// More than one instance of the command can be execute in one time.
        /// </summary>
        DocumentMultiAccessApartment = 2,
        
        /// <summary>
        /// Only one instance of the command can be execute in one time.
        /// </summary>
        ListSingleAccessApartment = 3,
        
        /// <summary>
        /// Only one instance of the command (except of GapFilling analysis list ) can be execute in one time.
        /// </summary>
        ListSingleAccessNotGapFillingListApartment = 4,

        /// <summary>
        /// More than one instance of the command can be execute in one time.
        /// </summary>
        ListMultiAccessApartment = 5,

       
        /// <summary>
        /// Query tool
        /// </summary>
        QueryToolApartment =6,

        // The names the modules' ribbons use for the apartments above
        None = DefaultApartment,
        /// <summary>
        /// Aliases share numeric values with the names above, so they hit the same switch case.
        /// ToString on such a value may return any of the names that share it.
        /// </summary>
        Any = DefaultApartment,
        Exclusive = DocumentSingleAccessApartment,
        SerialExclusiveGet = DocumentSingleAccessApartment,
        ExclusiveConfirmed = ListSingleAccessApartment,
        PresentationIndependent = ListMultiAccessApartment,
        /// <summary>
        /// Gets the same selected-list and running-task check as ListSingleAccessApartment.
        /// </summary>
        PresentationDependent = ListSingleAccessApartment
        }
}
