using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ScanEngine.Utils;

namespace ScanEngine.Core
{
    /// <summary>
    /// Reads the skin bitmaps out of the program's resource library, as frmAddonsNewUI does: load
    /// the library as data, take images by name and type, free it.
    /// </summary>
    public class cWinResExtractor
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string Arg1, IntPtr Arg2, UInt32 Arg3);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr FindResource(IntPtr Arg1, String Arg2, String Arg3);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadResource(IntPtr Arg1, IntPtr Arg2);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern UInt32 SizeofResource(IntPtr Arg1, IntPtr Arg2);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FreeLibrary(IntPtr Arg1);

        private IntPtr _ResourceDLLHandle = IntPtr.Zero;
        private CUtils oUtils = new CUtils();

        /// <summary>
        /// Maps the resource library as a data file (flag 2, LOAD_LIBRARY_AS_DATAFILE). When it
        /// can't be loaded the handle stays zero and every image comes back null.
        /// </summary>
        public void InitializeResourceDll()
        {
            _ResourceDLLHandle = IntPtr.Zero;
            try
            {
                _ResourceDLLHandle = LoadLibraryEx(Path.Combine(Application.StartupPath, StringEncrypt.DecryptString(1131609745 ^ 1130673735)), IntPtr.Zero, 2u);
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this, ex.Message));
            }
        }

        public Bitmap GetBMPFromResource(string sName, string sType)
        {
            Bitmap result = null;
            try
            {
                if (_ResourceDLLHandle != IntPtr.Zero)
                {
                    IntPtr hResource = FindResource(_ResourceDLLHandle, sName, sType);
                    uint nSize = SizeofResource(_ResourceDLLHandle, hResource);
                    IntPtr pData = LoadResource(_ResourceDLLHandle, hResource);
                    // The bytes are copied out because the resource memory belongs to the library.
                    byte[] data = new byte[(int)nSize];
                    Marshal.Copy(pData, data, 0, (int)nSize);
                    using (MemoryStream memoryStream = new MemoryStream(data))
                    {
                        result = new Bitmap(Image.FromStream(memoryStream));
                    }
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this, ex.Message));
            }
            return result;
        }

        public void FreeResourceDll()
        {
            try
            {
                if (_ResourceDLLHandle != IntPtr.Zero)
                {
                    FreeLibrary(_ResourceDLLHandle);
                    _ResourceDLLHandle = IntPtr.Zero;
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this, ex.Message));
            }
        }
    }
}
