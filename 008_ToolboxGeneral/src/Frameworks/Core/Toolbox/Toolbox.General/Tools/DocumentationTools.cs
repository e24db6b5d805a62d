using System.IO;
using RENDALOR.Tools;

namespace Toolbox.General.Tools
{
    public static class DocumentationTools
    {
        /// <summary>
        /// Looks in folder\Documentation for a file named after the cleaned caption. A .zip is
        /// preferred over a .pdf, and null is returned when neither exists.
        /// </summary>
        public static string PrepareDocumentationFileNameFromObjectCaption(string folder, string caption)
        {
            caption = CleanFileName(caption);

            string baseFilePath = Path.Combine(folder, "Documentation", caption);

            // Check if zip exists
            string zipFilePath = baseFilePath + ".zip";
            if (File.Exists(zipFilePath))
                return zipFilePath;

            // Check if PDF exists
            string pdfFilePath = baseFilePath + ".pdf";
            if (File.Exists(pdfFilePath))
                return pdfFilePath;

            return null;
        }

        /// <summary>
        /// Removes all invalid filename characters from <paramref name="fileName"/>, and returns the result.
        /// </summary>
        public static string CleanFileName(string fileName)
        {
            // Each invalid character becomes a space, so the length stays the same. A null
            // fileName throws.
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, ' ');
            }

            return fileName;
        }


    }
}
