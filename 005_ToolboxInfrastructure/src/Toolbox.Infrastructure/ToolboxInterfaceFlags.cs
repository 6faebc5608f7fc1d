namespace Toolbox.Infrastructure
{
    public static class ToolboxInterfaceFlags
    {
        /// <summary>
        /// This is process-wide state shared by all callers. Until it is set, chemicals are ordered
        /// alphabetically.
        /// </summary>
        static bool preserveImportedChemicalOrder = false;
        /// <summary>
        /// Flag whether to preserve the order chemicals are imported from input or order it alphabetically.
        /// </summary>
        public static bool PreserveImportedChemicalOrder 
        { 
            get
            {
                return preserveImportedChemicalOrder;
            } 
            set 
            {
                preserveImportedChemicalOrder = value;
            }
        }
    }
}
