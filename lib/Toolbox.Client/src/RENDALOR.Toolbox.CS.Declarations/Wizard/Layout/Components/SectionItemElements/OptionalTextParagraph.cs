using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements
{
    /// <summary>
    /// A paragraph of fixed texts, each followed by an optional choice or gap that the user completes.
    /// </summary>
    public class OptionalTextParagraph
    {
        public List<OptionalTextPair> TextPairs { get; set; } = new List<OptionalTextPair>();

        /// <summary>
        /// Gets the paragraph as completed: the fixed texts with the picked choices and the filled gaps
        /// (an open choice or gap shows as its placeholder).
        /// </summary>
        public string Text => string.Join(" ", TextPairs.SelectMany(p => p.Parts()).Where(s => !string.IsNullOrEmpty(s)));
    }

    /// <summary>
    /// A fixed text and what follows it: a choice, a gap, or nothing.
    /// </summary>
    public class OptionalTextPair
    {
        public string ImmutableText { get; set; }

        public ChoiceString ChoiceString { get; set; }

        public FreeTextString FreeText { get; set; }

        internal IEnumerable<string> Parts()
        {
            yield return ImmutableText;
            if (ChoiceString != null)
            {
                yield return ChoiceString.PickedChoice ?? $"[{ChoiceString}]";
            }

            if (FreeText != null)
            {
                yield return string.IsNullOrEmpty(FreeText.FreeText) ? $"[{FreeText.DefaultText}]" : FreeText.FreeText;
            }
        }
    }
}
