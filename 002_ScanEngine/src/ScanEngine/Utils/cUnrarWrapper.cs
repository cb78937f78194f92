using System;
using System.IO;
using ScanEngine.Core;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;
namespace ScanEngine.Utils
{
	/// <summary>
	/// Unpacks a RAR (or ZIP) archive, such as the definitions archive, into a folder with the
	/// archive's folder structure, using the password when one is given. Each unpacked file is
	/// reported through oShowProgress. Failures are written to the log and the method returns false.
	/// </summary>
	public class cUnrarWrapper
	{
		public delegate void delShowProgress(cProgressArgs oProgress);
		public event delShowProgress oShowProgress;
		public CUtils oUtils;

		/// <summary>
		/// Set to stop the extraction before its next file.
		/// </summary>
		public bool Abort;

		public cUnrarWrapper()
		{
			oUtils = new CUtils();
		}

		public bool ExtractArchive(string sArchiveFileName, string sDestFolder, string sPassword)
		{
			bool bResult = false;
			try
			{
				ReaderOptions oReaderOptions = new ReaderOptions();
				if (!string.IsNullOrEmpty(sPassword))
				{
					oReaderOptions.Password = sPassword;
				}
				ExtractionOptions oExtractionOptions = new ExtractionOptions();
				oExtractionOptions.ExtractFullPath = true;
				oExtractionOptions.Overwrite = true;

				Directory.CreateDirectory(sDestFolder);
				using (IArchive oArchive = ArchiveFactory.Open(sArchiveFileName, oReaderOptions))
				{
					cProgressArgs oProgress = new cProgressArgs();
					oProgress.ScanArea = cEnums.eScanArea.FileSystem;
					oProgress.StartTime = DateTime.Now;
					foreach (IArchiveEntry oEntry in oArchive.Entries)
					{
						if (!oEntry.IsDirectory)
						{
							oProgress.MaxCount++;
						}
					}

					// A solid archive can only be unpacked front to back, in one pass.
					if (oArchive.IsSolid)
					{
						using (IReader oReader = oArchive.ExtractAllEntries())
						{
							while (!Abort && oReader.MoveToNextEntry())
							{
								if (!oReader.Entry.IsDirectory)
								{
									oReader.WriteEntryToDirectory(sDestFolder, oExtractionOptions);
									ShowProgress(oProgress, oReader.Entry.Key);
								}
							}
						}
					}
					else
					{
						foreach (IArchiveEntry oEntry in oArchive.Entries)
						{
							if (Abort)
							{
								break;
							}
							if (!oEntry.IsDirectory)
							{
								oEntry.WriteToDirectory(sDestFolder, oExtractionOptions);
								ShowProgress(oProgress, oEntry.Key);
							}
						}
					}
				}
				bResult = true;
			}
			catch (Exception e)
			{
				oUtils.WriteToFile(string.Format("cUnrarWrapper.ExtractArchive {0}: {1}", sArchiveFileName, e.Message));
			}
			return bResult;
		}

		private void ShowProgress(cProgressArgs oProgress, string sEntryName)
		{
			oProgress.Progress++;
			oProgress.ScanItem = sEntryName;
			if (oShowProgress != null)
			{
				oShowProgress(oProgress);
			}
		}
	}
}
