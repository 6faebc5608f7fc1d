using System.Linq;
using RENDALOR.Localization;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// The answers to a question.
    /// </summary>
    public enum BoolAnswer
    {
        No,
        Yes
    }

    /// <summary>
    /// A button of a question: the answer it gives and its caption.
    /// </summary>
    public class RequestButton<T>
    {
        public RequestButton(BoolAnswer answer, DynamicString caption)
        {
            Answer = answer;
            Caption = caption;
            // Value is set only for enum T with a caption key; otherwise it stays default(T) until
            // set.
            if (typeof(T).IsEnum && caption?.Key != null)
            {
                // Prefix match ignoring case, so the first name in Enum.GetNames order that starts
                // with the key wins. A key matching no name leaves Value at default(T).
                var name = System.Enum.GetNames(typeof(T)).FirstOrDefault(n => n.StartsWith(caption.Key, System.StringComparison.OrdinalIgnoreCase));
                if (name != null)
                {
                    Value = (T)System.Enum.Parse(typeof(T), name);
                }
            }
        }

        public BoolAnswer Answer { get; }

        public DynamicString Caption { get; }

        /// <summary>
        /// Gets or sets the value the button stands for (taken from its caption's key when it names one).
        /// </summary>
        public T Value { get; set; }

        public override string ToString() => Caption?.DisplayText;
    }

    /// <summary>
    /// What a data set asked of the user may hold.
    /// </summary>
    public class DataSetOptions
    {
        public bool AcceptsBooleans { get; set; }

        public bool AcceptsEmpties { get; set; }

        public bool AcceptsDates { get; set; }

        public DataNameOptions NameOptions { get; set; }

        public DataNameOptions OutcomeOptions { get; set; }

        /// <summary>
        /// Gets or sets the least number of rows.
        /// </summary>
        public int MinCount { get; set; }
    }

    /// <summary>
    /// What a column of names of a data set may hold.
    /// </summary>
    public class DataNameOptions
    {
        /// <summary>
        /// Gets or sets the longest name.
        /// </summary>
        public int Size { get; set; }

        public bool PreventEmpties { get; set; }
    }
}
