using System;
using System.IO;
using System.Security.Cryptography;
using ScanDll;
using Xunit;

namespace Security.Tests
{
    [Collection("engine")]
    public class ScanFileTests
    {
        private static string TempCopy(byte[] data)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".exe");
            File.WriteAllBytes(file, data);
            return file;
        }

        private static eScanResult Scan(string file, out cScanFile scan)
        {
            scan = new cScanFile { FileName = file };
            return scan.ScanFile();
        }

        [Fact]
        public void Md5CalculatorGivesKnownMd5()
        {
            string file = TempCopy(System.Text.Encoding.ASCII.GetBytes("abc"));
            byte[] hash = new Md5Calculator().CalculateMd5(file);
            File.Delete(file);
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant());
            Assert.Empty(new Md5Calculator().CalculateMd5(file));
        }

        [Fact]
        public void FileThatIsNotPeIsNotPe()
        {
            string file = TempCopy(System.Text.Encoding.ASCII.GetBytes("MZ but no PE header follows in this short text file......................."));
            Assert.Equal(eScanResult.NotPe, Scan(file, out cScanFile scan));
            Assert.Equal(eSignatureType.None, scan.SignatureType);
            File.Delete(file);
        }

        [Fact]
        public void PlainPeGetsEntryPointSignature()
        {
            string file = TempCopy(File.ReadAllBytes(typeof(cScanFile).Assembly.Location));
            Assert.Equal(eScanResult.SignatureSuccess, Scan(file, out cScanFile scan));
            Assert.False(scan.Packed);
            Assert.Equal(eSignatureType.Signature, scan.SignatureType);
            Assert.NotEqual(0UL, scan.Signature);

            // The same file scanned again gives the same signature.
            Scan(file, out cScanFile again);
            Assert.Equal(scan.Signature, again.Signature);
            File.Delete(file);
        }

        [Fact]
        public void PackedPeThatCannotBeUnpackedGetsWholeFileMd5()
        {
            // Mark every section writable: the entry section then writes itself, which reads as packed.
            byte[] data = File.ReadAllBytes(typeof(cScanFile).Assembly.Location);
            int pe = BitConverter.ToInt32(data, 0x3C);
            int sections = BitConverter.ToUInt16(data, pe + 6);
            int table = pe + 24 + BitConverter.ToUInt16(data, pe + 20);
            for (int i = 0; i < sections; i++)
                data[table + i * 40 + 39] |= 0x80;
            string file = TempCopy(data);

            Assert.Equal(eScanResult.SignatureSuccess, Scan(file, out cScanFile scan));
            Assert.True(scan.Packed);
            Assert.True(scan.SelfWriteCode);
            Assert.Equal(eSignatureType.Md5, scan.SignatureType);
            Assert.Equal(Crc64.Compute(0, MD5.Create().ComputeHash(data)), scan.Md5Signature);
            File.Delete(file);
        }

        [Fact]
        public void MissingFileIsLoggedAndGivesNoResult()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".exe");
            string log = Path.Combine(ScanDll.cGlobal.LogPath, ScanDll.cGlobal.LogFileName);
            Assert.Equal(eScanResult.None, Scan(file, out cScanFile scan));
            Assert.Contains(file, File.ReadAllText(log));
        }
    }
}
