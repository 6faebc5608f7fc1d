namespace Toolbox.General.Tools
{
    /// <summary>
    /// The mesage type
    /// </summary>
    public enum LogInfoType
    {
        /// <summary>
        /// The numbers do not rank severity: Warning is below Information.
        /// </summary>
        Warning = 0,
        Information = 1,
        InitError = 2,
        Error = 3
    }
}
