using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Modules.Input
{
    /// <summary>
    /// Saves documents to files (the client's document file).
    /// </summary>
    public class DocumentSaveService
    {
        private readonly IToolboxClientService _clientService;
        private readonly IDialogService _dialogService;

        public DocumentSaveService(IToolboxClientService clientService, IDialogService dialogService)
        {
            _clientService = clientService;
            _dialogService = dialogService;
        }

        /// <summary>
        /// Asks for the file (when <paramref name="saveToKnownFile"/> is false or none is known) and saves the document to it.
        /// </summary>
        public async Task<bool> SaveDocumentAsync(IDocument document, bool saveToKnownFile)
        {
            string fileName = null;
            if (!_dialogService.SaveFile(document.Caption, ".tb4", out fileName, ApplicationArguments.DOCUMENT_FILE_EXTENSION_FILTER))
            {
                return false;
            }

            return await SaveDocumentOverNewFileAsync(document.Id, fileName, true, false, false, null);
        }

        /// <summary>
        /// Saves the document to the file, then runs <paramref name="postAction"/>.
        /// </summary>
        public async Task<bool> SaveDocumentOverNewFileAsync(int documentId, string fileName, bool overwrite, bool remember, bool notify, Action postAction)
        {
            var client = _clientService.Client;
            var document = client.Documents.FirstOrDefault(d => d.Id == documentId);
            if (document == null || (!overwrite && File.Exists(fileName)))
            {
                return false;
            }

            using (var stream = await client.SaveDocumentAsync(document))
            using (var file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                stream.WriteTo(file);
            }

            if (notify)
            {
                _dialogService.ShowMessage($"{document.Caption} was saved to {fileName}.", "Save");
            }

            postAction?.Invoke();
            return true;
        }
    }
}
