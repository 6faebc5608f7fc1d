/*
 * Holds a two-option choice for binding and writes the picked option back to a ChoiceString model.
 * A static counter gives each instance its own group number, exposed as GroupName, so the choices
 * of separate controls do not share one group. Checking either option sets the model's
 * FirstChoicePicked flag. The Choice1 and Choice2 texts read and write the model directly.
 */
using System.Threading;
using System.Windows.Controls;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements;

namespace Toolbox.Modules.Report.Wizard.Controls.Elements
{
    /// <summary>
    /// Interaction logic for ChoiceStringControl.xaml
    /// </summary>
    public partial class ChoiceStringControl : UserControl
    {
        /// <summary>
        /// Shared by all instances and only ever incremented, so group numbers are never reused
        /// within a process.
        /// </summary>
        static int radioGroupIndex;

        int thisRadioGroupIndex;

        /// <summary>
        /// Model containing the choice options
        /// </summary>
        ChoiceString model;

        bool firstChoiceChecked;
        bool secondChoiceChecked;

        public ChoiceStringControl(ChoiceString choiceString)
        {
            InitializeComponent();

            this.DataContext = this; // notify property will not fire without this (the assignment of ChoiceString to the DataContext is not enough)

            // Interlocked.Increment returns the new value, so the first control gets 1 and the
            // second gets 2, even if controls are built on different threads.
            this.thisRadioGroupIndex = Interlocked.Increment(ref radioGroupIndex);

            this.model = choiceString;
        }

        public string GroupName
        {
            get { return thisRadioGroupIndex.ToString(); }
        }

        public bool FirstChoiceChecked
        {
            get { return this.firstChoiceChecked; }
            set 
            { 
                this.firstChoiceChecked = value;
                // Only a true value writes to the model, so the option that becomes checked
                // decides FirstChoicePicked and clearing an option leaves it as it was.
                if (value) model.FirstChoicePicked = true;
            }
        }

        public bool SecondChoiceChecked
        {
            get { return this.secondChoiceChecked; }
            set 
            {
                this.secondChoiceChecked = value;
                // Mirrors FirstChoiceChecked: checking the second option stores false.
                if (value) model.FirstChoicePicked = false;
            }
        }

        public string Choice1
        {
            // There is no local copy, and these setters raise no change notification.
            get => model.Choice1;
            set
            {
                model.Choice1 = value;
            }
        }

        public string Choice2
        {
            get => model.Choice2;
            set
            {
                model.Choice2 = value;
            }
        }
    }
}
