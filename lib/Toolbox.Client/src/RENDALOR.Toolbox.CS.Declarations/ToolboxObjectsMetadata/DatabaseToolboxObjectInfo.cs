namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Description of a database.
    /// </summary>
    public class DatabaseToolboxObjectInfo : ToolboxObjectInfo
    {
        /// <summary>
        /// What the database holds; null when the session did not report it.
        /// </summary>
        public DatabaseDataInfo DataInfo { get; set; }
    }
}
