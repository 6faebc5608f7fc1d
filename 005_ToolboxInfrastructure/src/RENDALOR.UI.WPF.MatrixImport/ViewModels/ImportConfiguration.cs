/*
 * Carries the settings of one matrix import as a plain value holder: the constructor copies in the
 * number separators, the file name and extension, the field set, the inventory flag and whether
 * the target database already exists.
 */
using RENDALOR.Controls.Options.ObjectAbout;

namespace RENDALOR.UI.WPF.MatrixImport.ViewModels
{
    public class ImportConfiguration
    {
        public bool ImportedAsInventory { get; private set; }

        public string ThousandsSeparator { get; private set; }
        public string DecimalSeparator { get; private set; }
        public string Filename { get; private set; }
        public string Extension { get; private set; }
        public IAboutFields ImportFields { get; private set; }
        public ImportConfiguration(bool importedAsInventory, string thousandsSeparator, string decimalSeparator, string fname, IAboutFields importFields, string extension, bool isExistingDatabase)
        {
            ImportedAsInventory = importedAsInventory;
            ThousandsSeparator = thousandsSeparator;
            DecimalSeparator = decimalSeparator;
            Filename = fname;
            ImportFields = importFields;
            Extension = extension;
            IsExistingDatabase = isExistingDatabase;
        }

        /// <summary>
        /// Unlike the other properties, this one keeps a public setter, so it can change after
        /// construction.
        /// </summary>
        public bool IsExistingDatabase { get; set; }
    }
}
