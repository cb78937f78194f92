using System.IO;
using System.IO.Compression;
using System.Text;
namespace ScanEngine.Core
{
	/// <summary>
	/// Shrinks the XML text sent to the web services: the UTF-8 bytes of the text, gzip-compressed.
	/// </summary>
	public class cStringCompression
	{
		public static byte[] Compress(string sText)
		{
			byte[] data = Encoding.UTF8.GetBytes(sText);
			using (MemoryStream output = new MemoryStream())
			{
				using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
				{
					gzip.Write(data, 0, data.Length);
				}
				return output.ToArray();
			}
		}
	}
}
