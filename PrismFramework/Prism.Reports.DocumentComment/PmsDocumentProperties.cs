using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Prism.Common.DatabaseLibrary;

namespace Prism.Reports.DocumentComment
{
    /// <summary>
    /// Document properties of a PDF report file; the comment is the /Comments entry of its
    /// document information.
    /// </summary>
    public class PmsDocumentProperties
    {
        private readonly string fileName;

        public PmsDocumentProperties(string fileName)
        {
            this.fileName = Database.LocalPath(fileName);
        }

        public string Comment { get; set; }

        /// <summary>
        /// Writes the properties into the file.
        /// </summary>
        public void Update()
        {
            using (PdfDocument document = PdfReader.Open(fileName, PdfDocumentOpenMode.Modify))
            {
                document.Info.Elements.SetString("/Comments", Comment);
                document.Save(fileName);
            }
        }
    }
}
