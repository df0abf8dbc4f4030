using System.IO;
using Prism.Common.DatabaseLibrary;

namespace Prism.Common.FilesLibrary
{
    public static class Files
    {
        /// <summary>
        /// Creates the folder and any missing parents; an existing folder is left as it is.
        /// </summary>
        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(Database.LocalPath(path));
        }
    }
}
