// Stand-in for the CabLib cabinet library, which the diagnostics tool uses on Windows 2000 only.
// It writes a zip archive instead of a cabinet file.
namespace CabLib
{
    public class Compress
    {
        public void CompressFolder(string folder, string outFile, string filter, int splitSize)
        {
            ZLibNetUtils.ZipClass.Compress(folder, outFile);
        }
    }
}
