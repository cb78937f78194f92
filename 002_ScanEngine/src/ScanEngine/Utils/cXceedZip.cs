using System;
using System.IO;
using ScanEngine.Core;
using ScanEngine.Utils;
using Xceed;
using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.Zip;
namespace ScanEngine.Utils
{
	/// <summary>
	/// Packs a file or folder into a password-protected zip and unpacks whole archives or single
	/// entries. Failures are written to the log through oUtils, and the methods return false
	/// instead of throwing.
	/// </summary>
	public class cXceedZip
	{
		public delegate void delZipProgress(object sender, cProgressArgs oProgressEventArg);
		private bool m_Recursive;
		private string m_SourceFileName;
		private string m_ArchiveFileName;
		private string m_Password;
		private bool m_DeleteAfterCompression;
		/// <summary>
		/// Nothing in this class resets the flag. Once set, every later extraction stops at its
		/// first progress event until a caller clears it.
		/// </summary>
		public bool m_Abort;
		private CompressionLevel m_CompressionLevel;
		private delZipProgress ZipProgressEvent;
		public CUtils oUtils;

		public bool Abort
		{
			get
			{
				return m_Abort;
			}
			set
			{
				m_Abort = value;
			}
		}
		public event delZipProgress ZipProgress
		{
			add
			{
				// Subscriptions are combined under a lock on this instance.
				lock (this)
				{
					ZipProgressEvent = (delZipProgress)System.Delegate.Combine(ZipProgressEvent, value);
				}
			}
			remove
			{
				lock (this)
				{
					ZipProgressEvent = (delZipProgress)System.Delegate.Remove(ZipProgressEvent, value);
				}
			}
		}

		/// <summary>
		/// Initiailisiert ein neues Objekt der Klasse "cXceedZip".
		/// </summary>
		public cXceedZip()
		{
			m_SourceFileName = System.String.Empty;
			m_ArchiveFileName = System.String.Empty;
			m_Password = System.String.Empty;
			m_CompressionLevel = CompressionLevel.Normal;
			oUtils = new CUtils();
			try
			{
				// If setting the license fails, the failure is only logged and the object is still
				// constructed. Later archive calls then fail inside their own try blocks.
				Xceed.Zip.Licenser.LicenseKey = cProtector.ValMac(108954716);

				m_CompressionLevel = CompressionLevel.Normal;

			}
			catch (System.Exception e)
			{
				oUtils.WriteToFile(string.Format(cProtector.ValMac(244550413), e.Message));
			}
		}

		public bool Recursive
		{
			get
			{
				return m_Recursive;
			}
			set
			{
				m_Recursive = value;
			}
		}

		public string SourceFileName
		{
			get
			{
				return m_SourceFileName;
			}
			set
			{
				m_SourceFileName = value;
			}
		}

		public string ArchiveFileName
		{
			get
			{
				return m_ArchiveFileName;
			}
			set
			{
				m_ArchiveFileName = value;
			}
		}

		public string Password
		{
			get
			{
				return m_Password;
			}
			set
			{
				m_Password = value;
			}
		}

		public Xceed.Compression.CompressionLevel Compressionlevel
		{
			get
			{
				return m_CompressionLevel;
			}
			set
			{
				m_CompressionLevel = value;
			}
		}

		public bool DeleteAfterCompression
		{
			get
			{
				return m_DeleteAfterCompression;
			}
			set
			{
				m_DeleteAfterCompression = value;
			}
		}

		/// <summary>
		/// Create Archive
		/// </summary>
		public bool CreateArchive()
		{

			// Uses the values held in the properties. DeleteAfterCompression applies here as well.
			return CreateArchive(m_ArchiveFileName, m_SourceFileName, m_CompressionLevel, m_Password);

		}

		/// <summary>
		/// Create Archive
		/// </summary>
		public bool CreateArchive(string strArchiveFileName, string strSourceFileName)
		{

			return CreateArchive(strArchiveFileName, strSourceFileName, m_CompressionLevel, m_Password);

		}

		/// <summary>
		/// Create Archive
		/// </summary>
		public bool CreateArchive(string strArchiveFileName, string strSourceFileName, bool DeleteAfterCompression)
		{
			// This writes the field, so the setting stays in effect for later CreateArchive calls
			// on this instance.
			m_DeleteAfterCompression = DeleteAfterCompression;
			return CreateArchive(strArchiveFileName, strSourceFileName, m_CompressionLevel, m_Password);

		}

		/// <summary>
		/// Create Archive
		/// </summary>
		public bool CreateArchive(string strArchiveFileName, string strSourceFileName, string sEncryptionPassword)
		{

			return CreateArchive(strArchiveFileName, strSourceFileName, m_CompressionLevel, sEncryptionPassword);

		}

		/// <summary>
		/// Create Archive
		/// </summary>
		public bool CreateArchive(string strArchiveFileName, string strSourceFileName, Xceed.Compression.CompressionLevel DefaultCompressionLevel)
		{

			return CreateArchive(strArchiveFileName, strSourceFileName, DefaultCompressionLevel, m_Password);

		}

		/// <summary>
		/// Create Archive
		/// </summary>
		public bool CreateArchive(string sArchiveFileName, string sSourceFileName, Xceed.Compression.CompressionLevel DefaultCompressionLevel, string sEncryptionPassword)
		{
			bool bResult = false;

			try
			{


				Xceed.FileSystem.DiskFile zip_file = new Xceed.FileSystem.DiskFile(sArchiveFileName);
				Xceed.Zip.ZipArchive arch = new Xceed.Zip.ZipArchive(zip_file);

				// No handlers are attached here, so ZipProgress and Abort only take effect during
				// extraction.
				Xceed.Zip.ZipEvents events = new Xceed.Zip.ZipEvents();

				// The library stages the archive in a temp folder under the executable path. The
				// folder is created on first use.
				string sTempDir = Path.Combine(CUtils.GetApplicationExecutablePath(), cProtector.ValMac(749003894));
				if (!Directory.Exists(sTempDir))
				{
					Directory.CreateDirectory(sTempDir);
				}

				Xceed.FileSystem.DiskFolder oTempFolder = new Xceed.FileSystem.DiskFolder(sTempDir);
				arch.TempFolder = oTempFolder;

				arch.DefaultCompressionLevel = DefaultCompressionLevel;
				arch.DefaultEncryptionPassword = sEncryptionPassword;

				string directory = System.String.Empty;
				string filename = System.String.Empty;
				bool bDirOnly = false;


				// Anything that is not an existing file is treated as a folder. A missing path
				// then fails when the folder is copied.
				if (System.IO.File.Exists(sSourceFileName))
				{
					filename = System.IO.Path.GetFileName(sSourceFileName);
					directory = System.IO.Path.GetDirectoryName(sSourceFileName);
				}
				else
				{
					filename = cProtector.ValMac(2132830071);
					directory = sSourceFileName;
					// In folder mode, bDirOnly is passed to CopyFilesTo together with the mask
					// from cProtector.
					bDirOnly = true;

				}

				Xceed.FileSystem.DiskFolder source_folder = new Xceed.FileSystem.DiskFolder(directory);

				// Add the file to the archive. 
				source_folder.CopyFilesTo(events, cProtector.ValMac(165829342), arch, bDirOnly, true, filename);



				source_folder = null;
				zip_file = null;
				arch = null;
				events = null;


				if (oTempFolder != null)
				{
					oTempFolder = null;
				}
				// For a single-file source, only that file is deleted. For a folder source, the
				// whole folder is deleted.
				if (m_DeleteAfterCompression)
				{
					if (!bDirOnly)
					{
						System.IO.File.SetAttributes(sSourceFileName, System.IO.FileAttributes.Normal);
						System.IO.File.Delete(sSourceFileName);
					}
					else if (System.IO.Directory.Exists(directory))
					{
						try
						{
							DirectoryInfo directoryInfo = new DirectoryInfo(directory);
							// Clears attributes on the folder itself so a read-only folder can be
							// deleted. Files inside keep their attributes.
							directoryInfo.Attributes = System.IO.FileAttributes.Normal;
							directoryInfo.Delete(true);
						}
						catch (Exception)
						{

							DirectoryInfo d = new DirectoryInfo(directory);

							d.Attributes = System.IO.FileAttributes.Normal;

							// GetFiles is not recursive. Only files directly in the folder are
							// handed on for removal, and files in subfolders are not.
							FileInfo[] files = d.GetFiles();

							foreach (FileInfo file in files)
							{

								cWin32APIs.MoveFileExForRebootClean(file.FullName);

							}



						}


					}


				}
				bResult = true;
			}
			catch (System.Exception e)
			{
				oUtils.WriteToFile(string.Format(cProtector.ValMac(2008089976), sSourceFileName, e.Message));
			}
			return bResult;
		}

		private void events_ByteProgression(object d, Xceed.FileSystem.ByteProgressionEventArgs e)
		{
			try
			{
				if (ZipProgressEvent != null)
				{
					cProgressArgs oProgressEventArgs = new cProgressArgs();
					// Each progress event reports bytes for all files, not just the current item.
					oProgressEventArgs.MaxCount = (int)e.AllFilesBytes.Total;
					oProgressEventArgs.Progress = (int)e.AllFilesBytes.Processed;
					oProgressEventArgs.ScanArea = cEnums.eScanArea.FileSystem;
					oProgressEventArgs.ScanItem = e.CurrentItem.Name;
					oProgressEventArgs.CustomMessage = string.Format(cResourceManager.LoadString(cProtector.ValMac(391588834)), e.CurrentItem.HostedFullName, e.AllFilesBytes.Percent);

					ZipProgressEvent(this, oProgressEventArgs);

				}
			}
			catch (System.Exception ex)
			{
				oUtils.WriteToFile(string.Format(cProtector.ValMac(748090331), ex.Message));
			}

			// This check sits outside the try so the exception is not swallowed here. It
			// propagates into the running copy call and ends it.
			if (m_Abort)
			{
				throw (new System.ApplicationException(cProtector.ValMac(343764459)));
			}

		}

		/// <summary>
		/// Extract Archive
		/// </summary>
		public bool ExtractArchive()
		{
			// The roles are crossed here: SourceFileName is read as the zip and ArchiveFileName as
			// the destination folder.
			return ExtractArchive(m_SourceFileName, m_ArchiveFileName, cProtector.ValMac(669321212), m_Password);
		}

		/// <summary>
		/// Extract Archive
		/// </summary>
		public bool ExtractArchive(string zipFilename, string destFolder, string fileMask, string sDecryptionPassword)
		{
			bool bResult = false;

			try
			{
				Xceed.FileSystem.DiskFile zip_file = new Xceed.FileSystem.DiskFile(zipFilename);
				Xceed.Zip.ZipArchive arch = new Xceed.Zip.ZipArchive(zip_file);

				// With a null or empty password, no decryption password is set.
				if (!System.String.IsNullOrEmpty(sDecryptionPassword))
				{
					arch.DefaultDecryptionPassword = sDecryptionPassword;
				}


				// Create a FileSystemFolder object based on the full folder path.
				Xceed.FileSystem.DiskFolder dest_folder = new Xceed.FileSystem.DiskFolder(destFolder);

				// Create a ZipEvents object used to receive events generated during 
				// the decompression and overwriting confirmation process.
				Xceed.Zip.ZipEvents events = new Xceed.Zip.ZipEvents();

				// Specify event handlers for the events.
				events.DiskRequired += new Xceed.Zip.DiskRequiredEventHandler(events_DiskRequired);
				events.ByteProgression += new Xceed.FileSystem.ByteProgressionEventHandler(events_ByteProgression);

				// Copy all the archived files to the destination folder, making sure 
				// the folder structure of the archive is reproduced, in the 
				// destination folder, for the archived files.
				try
				{
					// The true arguments reproduce the archive's folder structure in the
					// destination.
					arch.CopyFilesTo(events, cProtector.ValMac(165829342), dest_folder, true, true, fileMask);
				}
				catch (System.Reflection.TargetException)
				{
					// wenn es nicht klappt, dann einfach zum naechsten weitergehen
					bResult = true;
				}
				catch (System.Exception exFI)
				{
					// wenn es nicht klappt, dann einfach zum naechsten weitergehen
					oUtils.WriteToFile(string.Format(cProtector.ValMac(450593226), zipFilename, exFI.Message));

					bResult = false;
					return bResult;
				}


				if (zip_file != null)
				{
					zip_file = null;
				}
				if (arch != null)
				{
					arch = null;
				}
				if (dest_folder != null)
				{
					dest_folder = null;
				}
				if (events != null)
				{
					events = null;
				}


				bResult = true;

				// At this point, the files defined in the filter are dearchived.
			}
			catch (System.Exception e)
			{
				oUtils.WriteToFile(string.Format(cProtector.ValMac(608357738), zipFilename, e.Message));

				bResult = false;
			}
			return bResult;
		}

		public bool ExtractArchiveFiles(string zipFilename, string destFolder, string DestFileName, string FileToExtract, string sDecryptionPassword)
		{
			// Defaults: the entry is moved out of the archive, and the archive is kept even if it
			// ends up empty.
			return ExtractArchiveFiles(zipFilename, destFolder, DestFileName, FileToExtract, sDecryptionPassword, false, true);
		}

		/// <summary>
		/// Extrahiert einzelne Dateien aus ZIP-Archiv
		/// </summary>
		public bool ExtractArchiveFiles(string zipFilename, string destFolder, string DestFileName, string FileToExtract, string sDecryptionPassword, bool delEmptyZIp, bool bMoveFile)
		{
			bool bResult = false;

			try
			{
				// Create a FileSystemFile object based on the full file path.
				Xceed.FileSystem.DiskFile zip_file = new Xceed.FileSystem.DiskFile(zipFilename);

				// Open the archive.
				Xceed.Zip.ZipArchive arch = new Xceed.Zip.ZipArchive(zip_file);



				if (!System.String.IsNullOrEmpty(sDecryptionPassword))
				{
					arch.DefaultDecryptionPassword = sDecryptionPassword;
				}

				// Create a ZipEvents object used to receive events generated during 
				// the decompression and overwriting confirmation process.
				Xceed.Zip.ZipEvents events = new Xceed.Zip.ZipEvents();

				// Specify event handlers for the events.
				events.DiskRequired += new Xceed.Zip.DiskRequiredEventHandler(events_DiskRequired);
				events.ByteProgression += new Xceed.FileSystem.ByteProgressionEventHandler(events_ByteProgression);

				Xceed.FileSystem.AbstractFile zip_content = arch.GetFile(FileToExtract);

				// Only entries whose parent is the archive root are extracted. For any other entry
				// nothing is copied and true is returned.
				if (zip_content.ParentFolder.IsRoot)
				{
					// Create a FileSystemFile object based on the full destination file path.
					if (System.String.IsNullOrEmpty(DestFileName))
					{
						// The trailing backslash makes the target a folder, so the entry keeps its
						// own name.
						Xceed.FileSystem.DiskFolder dest_folder = new Xceed.FileSystem.DiskFolder(destFolder + @"\");

						if (bMoveFile)
						{
							// Moving removes the entry from the archive. That is what can leave
							// the archive empty for the check below.
							zip_content.MoveTo(events, null, dest_folder, true);
						}
						else
						{
							zip_content.CopyTo(events, null, dest_folder, true);
						}

						dest_folder = null;
					}
					else
					{
						Xceed.FileSystem.DiskFile dest_file = new Xceed.FileSystem.DiskFile(Path.Combine(destFolder, DestFileName));


						// Extract (copy) the file.
						if (bMoveFile)
						{
							zip_content.MoveTo(events, null, dest_file, true);
						}
						else
						{
							zip_content.CopyTo(events, null, dest_file, true);
						}

						dest_file = null;

					}


					// wenn nach dem enpacken das Archiv leer ist, dann muss das Archiv geloescht werden
					if (delEmptyZIp)
					{
						// The listing is recursive, so entries in subfolders also count. The zip
						// file is deleted only when none are left.
						Xceed.FileSystem.AbstractFile[] zip_content_new = arch.GetFiles(true);
						if (zip_content_new.Length == 0)
						{
							zip_file.Delete();
						}
					}

				}

				if (zip_file != null)
				{
					zip_file = null;
				}
				if (arch != null)
				{
					arch = null;
				}
				if (events != null)
				{
					events = null;
				}

				// At this point, the files defined in the filter are dearchived.

				bResult = true;
			}
			catch (System.Exception e)
			{
				oUtils.WriteToFile(string.Format(cProtector.ValMac(788738973), zipFilename, e.Message));
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Adds one file to the archive (created if missing) under sNameInArchive; a folder part in
		/// that name ("folder\file") becomes a folder inside the archive.
		/// </summary>
		public bool Append(string sArchiveFileName, string sSourceFileName, string sNameInArchive)
		{
			bool bResult = false;

			try
			{
				Xceed.Zip.ZipArchive arch = new Xceed.Zip.ZipArchive(new Xceed.FileSystem.DiskFile(sArchiveFileName));
				arch.DefaultCompressionLevel = m_CompressionLevel;
				arch.DefaultEncryptionPassword = m_Password;

				Xceed.FileSystem.DiskFile source_file = new Xceed.FileSystem.DiskFile(sSourceFileName);
				source_file.CopyTo(new Xceed.Zip.ZipEvents(), null, arch.GetFile(sNameInArchive), true);
				bResult = true;
			}
			catch (System.Exception e)
			{
				oUtils.WriteToFile(string.Format("cXceedZip.Append {0}: {1}", sArchiveFileName, e.Message));
			}
			return bResult;
		}

		/// <summary>
		/// Drops the progress subscribers. Each archive is closed when its call ends, so nothing
		/// else is held.
		/// </summary>
		public void Dispose()
		{
			ZipProgressEvent = null;
		}

		private void events_ItemProgression(object d, Xceed.FileSystem.ItemProgressionEventArgs e)
		{
		}

		private void events_DiskRequired(object d, Xceed.Zip.DiskRequiredEventArgs e)
		{
		}
	}
}
