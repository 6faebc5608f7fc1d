/*
 * Builds a wizard page from a summary-text section item, turning each paragraph into a wrap panel
 * of word blocks, choice controls and free-text boxes stacked in mainStackPanel. As the controls
 * are built, the choice and free-text objects they edit are collected into two lists.
 * SelectionIsComplete later reads those same objects to decide whether the user has filled
 * everything in. Free-text boxes copy typed text back into their object on every change, so the
 * check sees current input.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components.SectionItem;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements;
using RENDALOR.UI.WPF.Tools.Controls;
using Toolbox.Modules.Report.Wizard.Controls.Elements;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;
using RENDALOR.Localization;
using Toolbox.Modules.Report.Properties;
using Environment = System.Environment;

namespace Toolbox.Modules.Report.Wizard.Controls
{
	public partial class OptionalTextControl : UserControl
	{
		/// <summary>
		/// Filled only by CreateTextParagraphs with the same objects the controls edit, so the
		/// lists reflect user input without any extra syncing.
		/// </summary>
		private List<ChoiceString> choiceStrings;
		private List<FreeTextString> freeTextStrings;
		

		public OptionalTextControl(ReportLayoutCategorySummaryTextSectionItem sectionItem, IClientWizardServices wizardServices)
		{
			choiceStrings = new List<ChoiceString>();
			freeTextStrings = new List<FreeTextString>();
			
			InitializeComponent();

			CreateTextParagraphs(sectionItem.TextParagraphs);
		}

		/// <summary>
		/// Returns true when every choice has FirstChoicePicked set and every free text is
		/// non-empty; otherwise returns false with a header line plus one line per open item in
		/// detailedInformation.
		/// </summary>
		public bool SelectionIsComplete(out string detailedInformation)
		{
			detailedInformation = "";

			
				// Lazy queries, evaluated again by Any and by the loops below, so they read the
				// current state.
				var nonOptionalChoices = choiceStrings.Where(choiceString => !choiceString.FirstChoicePicked.HasValue);
				var nonOptionalFreeTexts = freeTextStrings.Where(ft => string.IsNullOrEmpty(ft.FreeText));

				

				if (!nonOptionalChoices.Any() && !nonOptionalFreeTexts.Any()) 
					return true;
			
				
				detailedInformation = Lang.ResourceManager.Translate("DetailedInformation") + Environment.NewLine;
				
				foreach (ChoiceString nonOptionalChoice in nonOptionalChoices)
				{
					detailedInformation = detailedInformation + nonOptionalChoice.ToString() + Environment.NewLine;
				}

				foreach (FreeTextString nonOptionalFt in nonOptionalFreeTexts)
				{
					detailedInformation = detailedInformation + nonOptionalFt.DefaultText + Environment.NewLine;
				}
			
				return false;
			
		}
		
		
		

		

		/// <summary>
		/// Immutable text is split at single spaces into separate TextBlocks so the WrapPanel can
		/// break between words; "a  b" also yields an empty block between them.
		/// </summary>
		private void CreateTextParagraphs(List<OptionalTextParagraph> textParagraphs)
		{
			foreach (var paragraph in textParagraphs)
			{
				var wrapPanel = new WrapPanel()
				{
					HorizontalAlignment = HorizontalAlignment.Stretch
				};
				

				foreach (var textPair in paragraph.TextPairs)
				{
					if (!string.IsNullOrEmpty(textPair.ImmutableText))
					{
						foreach (var str in textPair.ImmutableText.Split(' '))
						{
							TextBlock textBlock = new TextBlock()
							{
								Text = str,
								TextWrapping = TextWrapping.Wrap,
								Margin = new Thickness(0, 0, 4, 0)
							};
							wrapPanel.Children.Add(textBlock);
						}
					}

					if (textPair.ChoiceString != null)
					{
						this.choiceStrings.Add(textPair.ChoiceString);

						var choiceStringControl = new ChoiceStringControl(textPair.ChoiceString);
						wrapPanel.Children.Add(choiceStringControl);
					}

					if (textPair.FreeText != null)
					{
						this.freeTextStrings.Add(textPair.FreeText);

						var defaultTextBox = new DefaultTextBoxControl()
						{
							DefaultText = textPair.FreeText.DefaultText,
							ToolTip = textPair.FreeText.TooltipText,
							Text = textPair.FreeText.FreeText ?? ""
						};
						var freeText = textPair.FreeText;
						// The handler captures freeText so each box writes back into its own
						// FreeTextString.
						defaultTextBox.TextChanged += (s, e) => freeText.FreeText = defaultTextBox.Text;

						wrapPanel.Children.Add(defaultTextBox);
					}
				}

				mainStackPanel.Children.Add(wrapPanel);
			}
		}
	}
}
