// Stand-in for Xceed Zip's ZippedFolder (the Xceed libraries are not served here): a folder
// inside a zip archive, handed on to DotNetZip (Ionic.Zip). Files written into it are added to
// the archive with the archive's compression level and encryption password.
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using Xceed.FileSystem;

namespace Xceed.Zip
{
    public class ZippedFolder : AbstractFolder
    {
        private readonly ZipArchive m_Archive;
        // The folder's path inside the archive: "" for the root, otherwise ending with '/'.
        private readonly string m_Path;

        internal ZippedFolder(ZipArchive archive, string path)
        {
            m_Archive = archive;
            m_Path = path;
        }

        internal ZipArchive Archive
        {
            get { return m_Archive ?? (ZipArchive)this; }
        }

        public override string Name
        {
            get { return Path.GetFileName(m_Path.TrimEnd('/')); }
        }

        public override string FullName
        {
            get { return "/" + m_Path; }
        }

        public override string HostedFullName
        {
            get { return Archive.HostFile.FullName + FullName; }
        }

        public override bool IsRoot
        {
            get { return m_Path.Length == 0; }
        }

        internal override List<KeyValuePair<string, AbstractFile>> ListFiles(bool recurse)
        {
            List<KeyValuePair<string, AbstractFile>> files = new List<KeyValuePair<string, AbstractFile>>();
            if (!File.Exists(Archive.HostFile.FullName))
            {
                return files;
            }
            using (ZipFile zip = ZipFile.Read(Archive.HostFile.FullName))
            {
                foreach (ZipEntry entry in zip.Entries)
                {
                    string name = entry.FileName.Replace('\\', '/');
                    if (entry.IsDirectory || !name.StartsWith(m_Path, System.StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    string relativeName = name.Substring(m_Path.Length);
                    if (recurse || relativeName.IndexOf('/') < 0)
                    {
                        files.Add(new KeyValuePair<string, AbstractFile>(relativeName, new ZippedFile(Archive, name, entry.UncompressedSize)));
                    }
                }
            }
            return files;
        }

        internal override void BeginRead()
        {
            Archive.OpenReader();
        }

        internal override void EndRead()
        {
            Archive.CloseReader();
        }

        internal override void Receive(IList<AbstractFile> files, IList<string> names, FileSystemEvents events, bool replaceExistingFiles)
        {
            ZipArchive archive = Archive;
            Dictionary<string, AbstractFile> added = new Dictionary<string, AbstractFile>();
            long total = 0;
            long done = 0;
            using (ZipFile zip = new ZipFile(archive.HostFile.FullName))
            {
                if (archive.TempFolder != null)
                {
                    zip.TempFileFolder = archive.TempFolder.FullName;
                }
                zip.CompressionLevel = (Ionic.Zlib.CompressionLevel)(int)archive.DefaultCompressionLevel;
                if (!string.IsNullOrEmpty(archive.DefaultEncryptionPassword))
                {
                    zip.Password = archive.DefaultEncryptionPassword;
                }
                for (int i = 0; i < files.Count; i++)
                {
                    AbstractFile file = files[i];
                    string entryName = m_Path + names[i].Replace('\\', '/');
                    if (zip.ContainsEntry(entryName))
                    {
                        if (!replaceExistingFiles)
                        {
                            throw new IOException("The archive already holds " + entryName + ".");
                        }
                        zip.RemoveEntry(entryName);
                    }
                    ZipEntry entry = zip.AddEntry(entryName, delegate(string n) { return file.OpenRead(); }, delegate(string n, Stream s) { s.Dispose(); });
                    added[entry.FileName] = file;
                    total += file.Size;
                }
                if (events != null)
                {
                    zip.SaveProgress += delegate(object sender, SaveProgressEventArgs e)
                    {
                        AbstractFile file;
                        if (e.CurrentEntry == null || !added.TryGetValue(e.CurrentEntry.FileName, out file))
                        {
                            return;
                        }
                        if (e.EventType == ZipProgressEventType.Saving_EntryBytesRead)
                        {
                            events.OnByteProgression(file, done + e.BytesTransferred, total);
                        }
                        else if (e.EventType == ZipProgressEventType.Saving_AfterWriteEntry)
                        {
                            done += file.Size;
                        }
                    };
                }
                zip.Save();
            }
        }
    }
}
