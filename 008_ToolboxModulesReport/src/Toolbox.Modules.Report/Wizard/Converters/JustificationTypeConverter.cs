/*
 * Produces the localized label shown for a justification document type. Each case looks up a
 * resource key through the module's Lang resource manager. For the (Q)SAR and RAAF options, a
 * fixed untranslated acronym is placed in front of the translated text. A null value gives an
 * empty string, and so does any member that has no case.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF;
using Toolbox.Modules.Report.Properties;

namespace Toolbox.Modules.Report.Wizard.Converters
{
    public class JustificationTypeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "";
            // Starting from an empty string means a member without a case yields an empty label
            // rather than null, unlike the hint converter.
            string retString="";
            switch ((JustificationDocumentType)value)
            {
                case JustificationDocumentType.None:
                    retString=Lang.ResourceManager.Translate("JustificationDoc.Simple");
                    break;
                case JustificationDocumentType.Custom:
                    // Only the acronym prefix is fixed; the rest of the label follows the current
                    // translation.
                    retString="(Q)SAR "+Lang.ResourceManager.Translate("JustificationDoc.QsarJustification");
                    break;
                case JustificationDocumentType.Raaf2:
                    // Resource keys are numbered one below the enum member, so Raaf2 reads
                    // Justification.Raaf1 and Raaf7 reads Justification.Raaf6.
                    retString="RAAF " +Lang.ResourceManager.Translate("Justification.Raaf1");
                    break;
                case JustificationDocumentType.Raaf3:
                    retString="RAAF " +Lang.ResourceManager.Translate("Justification.Raaf2");
                    break;
                case JustificationDocumentType.Raaf4:
                    retString="RAAF " +Lang.ResourceManager.Translate("Justification.Raaf3");
                    break;
                case JustificationDocumentType.Raaf5:
                    retString="RAAF " +Lang.ResourceManager.Translate("Justification.Raaf4");
                    break;
                case JustificationDocumentType.Raaf6:
                    retString="RAAF " +Lang.ResourceManager.Translate("Justification.Raaf5");
                    break;
                case JustificationDocumentType.Raaf7:
                    retString="RAAF " +Lang.ResourceManager.Translate("Justification.Raaf6");
                    break;
            }

            return retString;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Labels are one-way, so UnsetValue keeps a binding from writing anything back to its
            // source.
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
