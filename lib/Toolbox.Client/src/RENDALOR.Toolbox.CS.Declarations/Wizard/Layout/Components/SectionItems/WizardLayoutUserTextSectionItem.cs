namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems
{
    /// <summary>
    /// A text the user writes into the report; it goes to the member of the report's user data named by
    /// <see cref="UserDataMember"/>.
    /// </summary>
    public class WizardLayoutUserTextSectionItem : WizardLayoutSectionItem
    {
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the number of lines the text box shows.
        /// </summary>
        public int DataSize { get; set; } = 1;

        /// <summary>
        /// Gets or sets the name of the property of the user data that holds the text, or null.
        /// </summary>
        public string UserDataMember { get; set; }

        /// <summary>
        /// Writes the text into the member of the user data that <see cref="UserDataMember"/> names, if it has one.
        /// </summary>
        public void WriteTo(object userData)
        {
            var member = string.IsNullOrEmpty(UserDataMember) ? null : userData?.GetType().GetProperty(UserDataMember);
            if (member != null && member.CanWrite && member.PropertyType == typeof(string))
            {
                member.SetValue(userData, Text);
            }
        }
    }
}
