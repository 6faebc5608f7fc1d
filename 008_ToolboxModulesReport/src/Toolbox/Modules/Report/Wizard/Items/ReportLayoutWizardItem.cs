/*
 * Holds the editable state of one report layout in the wizard: which sections are visible and in
 * which order they appear. The constructor copies the layout's sections into an ordered list and a
 * visibility map keyed by the section objects. Visibility is read from the layout's set of visible
 * Guids. Each later edit changes the local list or map together with the layout's own collections,
 * so the two stay in step. Moving a section relies on the local list and the layout's Sections
 * sharing the same indices.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections;
using RENDALOR.Toolbox.CS.Wizard;
using RENDALOR.Toolbox.CS.Wizard.Items;
using Toolbox.Modules.Report.Properties;

namespace Toolbox.Modules.Report.Wizard.Items
{
    public class ReportLayoutWizardItem : SectionWizardItem
    {
        #region Constructors

        /// <summary>
        /// The item that customizes the report: which sections it shows and in which order, and the options of the layout.
        /// </summary>
        public ReportLayoutWizardItem(SingleReportLayout reportLayout, IWizardServices services)
            : base(reportLayout.LayoutSection, services)
        {
            _reportLayout = reportLayout;
            SetSectionsVisibilityDictionaryAndSectionOrder(reportLayout);
        }

        #endregion

        #region Read-Write Properties

        public bool StaticLayout
        {
            get => staticLayout;
            set => staticLayout = value;
        }

        public IReadOnlyDictionary<WizardLayoutBaseSection, bool> SectionsVisibility => sectionsVisibility;
        /// <summary>
        /// This is just a UI property, it only helps the program know the order of the sections in UI
        /// </summary>
        public IEnumerable<WizardLayoutBaseSection> SectionsOrdered => sectionsOrdered;

        public string GroupName => Lang.ResourceManager.Translate("GroupName.Customization");

        public SingleReportLayout ReportLayout => _reportLayout;
        

        #endregion

        #region Public Methods

        public void ChangeSectionVisibility(WizardLayoutBaseSection section, bool isVisible)
        {
            // Acts only when the requested state differs from the layout's VisibleSections, so
            // repeated calls add no duplicate Guid and leave the map unchanged.
            if (isVisible)
            {
                if (!_reportLayout.VisibleSections.Contains(section.Guid))
                {
                    // Uses the indexer rather than Add because the constructor already put every
                    // section of the layout in the map.
                    sectionsVisibility[section] = true;
                    _reportLayout.VisibleSections.Add(section.Guid);
                }
            }
            else
            {
                if (_reportLayout.VisibleSections.Contains(section.Guid))
                {
                    sectionsVisibility[section] = false;
                    _reportLayout.VisibleSections.Remove(section.Guid);
                }
            }
        }

        public string FillWizardResult(object wizardResult)
        {
            return null;
        }

        public void MoveSectionUp(int sectionIndex)
        {
            // sectionIndex must be at least 1, because for 0 Insert would receive -1; for example,
            // index 2 in [A, B, C] gives [A, C, B].
            var section = this.sectionsOrdered[sectionIndex];
            this.sectionsOrdered.RemoveAt(sectionIndex);
            this.sectionsOrdered.Insert(sectionIndex - 1, section);

            // The layout's Sections is moved by the same index, which only points at the same
            // section while it keeps the order copied into sectionsOrdered.
            var documentSection = _reportLayout.Sections[sectionIndex];
            this._reportLayout.Sections.RemoveAt(sectionIndex);
            this._reportLayout.Sections.Insert(sectionIndex - 1, documentSection);
        }

        public void MoveSectionDown(int sectionIndex)
        {
            // sectionIndex must be below the last index, because after RemoveAt the insert
            // position would exceed the count; for example, index 0 in [A, B, C] gives [B, A, C].
            var section = this.sectionsOrdered[sectionIndex];
            this.sectionsOrdered.RemoveAt(sectionIndex);
            this.sectionsOrdered.Insert(sectionIndex + 1, section);

            var documentSection = _reportLayout.Sections[sectionIndex];
            this._reportLayout.Sections.RemoveAt(sectionIndex);
            this._reportLayout.Sections.Insert(sectionIndex + 1, documentSection);
        }
        #endregion

        #region Non-Public Methods

        private void SetSectionsVisibilityDictionaryAndSectionOrder(SingleReportLayout layout)
        {
            this.sectionsVisibility = new Dictionary<WizardLayoutBaseSection, bool>();
            this.sectionsOrdered = new List<WizardLayoutBaseSection>();
            foreach (var section in layout.Sections)
            {
                this.sectionsOrdered.Add(section);
                // Sections whose Guid is not in VisibleSections start hidden; a section listed
                // twice in Sections would make Add throw on the duplicate key.
                if(layout.VisibleSections.Contains(section.Guid))
                {
                    this.sectionsVisibility.Add(section, true);
                }
                else
                {
                    this.sectionsVisibility.Add(section, false);
                }
            }
        }

        #endregion
        #region Non-Public Fields
        private List<WizardLayoutBaseSection> sectionsOrdered;
        protected SingleReportLayout _reportLayout;
        private Dictionary<WizardLayoutBaseSection, bool> sectionsVisibility;
        private bool staticLayout;
        #endregion
    }
}
