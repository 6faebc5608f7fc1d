/*
 * Abstract base view model for a window listing report files. It exposes a SelectedFile and two
 * commands, open and save as, whose can-execute check requires a selected file. Setting
 * SelectedFile calls CheckCanExecute on both commands and raises PropertyChanged for binding.
 * Subclasses supply the files and DisposeFiles, which the owning window calls when it closes.
 */
using RENDALOR.UI.WPF.Tools.Commands;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using Toolbox.Infrastructure.Services;
using Toolbox.Shared.Reporting.File;

namespace Toolbox.Modules.Report.Files
{
    public abstract class ReportFilesViewModel : INotifyPropertyChanged
    {
        private ReportFile _selectedFile;

        private ActionCommand _openFile;

        private ActionCommand _saveAs;

        /// <summary>
        /// Protected so subclasses can reach the dialog service passed to the constructor;
        /// OpenFile_Executed hands it to ReportFile.OpenFile.
        /// </summary>
        protected IDialogService _dlgService;

        public abstract void DisposeFiles();

        public ReportFile SelectedFile
        {
            get
            {
                return this._selectedFile;
            }
            set
            {
                this._selectedFile = value;
                this.RefreshCommands();
                this.OnPropertyChanged("SelectedFile");
            }
        }

        /// <summary>
        /// Created lazily on first get, with AreCommandsActive as its can-execute check.
        /// </summary>
        public ActionCommand OpenFile
        {
            get
            {
                if (this._openFile == null)
                {
                    this._openFile = new ActionCommand(this.OpenFile_Executed, this.AreCommandsActive);
                }
                return this._openFile;
            }
            set
            {
                this._openFile = value;
            }
        }

        public ActionCommand SaveAs
        {
            get
            {
                if (this._saveAs == null)
                {
                    this._saveAs = new ActionCommand(this.SaveAs_Executed, this.AreCommandsActive);
                }
                return this._saveAs;
            }
            set
            {
                this._saveAs = value;
            }
        }

        public ReportFilesViewModel(IDialogService dlgService)
        {
            this._dlgService = dlgService;
        }

        private void SaveAs_Executed()
        {
            // Example: a selected file with Type "PDF" and Extension "pdf" gives the filter "PDFs
            // |*.pdf", and the dialog proposes the file's Caption as the name.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            string extension = this.SelectedFile.Extension;
            saveFileDialog.DefaultExt = extension;
            saveFileDialog.Filter = string.Concat(this.SelectedFile.Type, "s |*.", extension);
            saveFileDialog.FileName = this.SelectedFile.Caption;
            // ShowDialog returns a nullable bool; GetValueOrDefault treats null like cancel.
            if (saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                // FileMode.Create overwrites an existing file at the chosen path.
                using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
                {
                    // Rewinds the content stream first, because CopyTo copies only from the
                    // current position onward.
                    this.SelectedFile.Content.Position = 0;
                    this.SelectedFile.Content.CopyTo(fileStream);
                }
            }
        }

        private void RefreshCommands()
        {
            this.SaveAs.CheckCanExecute();
            this.OpenFile.CheckCanExecute();
        }

        private bool AreCommandsActive()
        {
            return this.SelectedFile != null;
        }

        private void OpenFile_Executed()
        {
            this.SelectedFile.OpenFile(this._dlgService);
        }

        private void OnPropertyChanged([CallerMemberName] string property = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
