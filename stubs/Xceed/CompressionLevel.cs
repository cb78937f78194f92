// Stand-in for Xceed Compression's CompressionLevel (the Xceed libraries are not served here).
// The values are the zlib levels that ZipArchive hands on to DotNetZip (Ionic.Zlib.CompressionLevel).
namespace Xceed.Compression
{
    public enum CompressionLevel
    {
        Lowest = 1,
        Normal = 6
    }
}
