/*
 * Declares a running checksum: reset it, feed single values or byte ranges, then read the long
 * result.
 */
namespace ICSharpCode.SharpZipLib.Checksums
{
    public interface IChecksum
    {
        long Value
        {
            get;
        }

        void Reset();

        void Update(int value);

        void Update(byte[] buffer);

        void Update(byte[] buffer, int offset, int count);
    }
}
