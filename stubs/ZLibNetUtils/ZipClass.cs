// Stand-in for the ZLibNetUtils zip library: Compress hands on to System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace ZLibNetUtils
{
    public static class ZipClass
    {
        /// <summary>
        /// Writes every file of the folder into a new zip file, replacing one that exists.
        /// </summary>
        public static void Compress(string sourceFolder, string zipFile)
        {
            sourceFolder = sourceFolder.Replace('\\', Path.DirectorySeparatorChar);
            zipFile = zipFile.Replace('\\', Path.DirectorySeparatorChar);
            File.Delete(zipFile);
            ZipFile.CreateFromDirectory(sourceFolder, zipFile);
        }
    }
}
