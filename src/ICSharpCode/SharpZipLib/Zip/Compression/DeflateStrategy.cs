/*
 * Names deflate compression strategies, fixing their numeric values at 0, 1 and 2.
 */
namespace ICSharpCode.SharpZipLib.Zip.Compression
{
    public enum DeflateStrategy
    {
        Default = 0,
        Filtered = 1,
        HuffmanOnly = 2
    }
}
