// Stand-in for Xceed FileSystem's DiskFolder (the Xceed libraries are not served here): a folder
// on disk, read from when files are zipped and written into when they are unzipped.
using System.Collections.Generic;
using System.IO;

namespace Xceed.FileSystem
{
    public class DiskFolder : AbstractFolder
    {
        private readonly string m_FullName;

        public DiskFolder(string fullName)
        {
            // "folder\" and "folder/" name the folder itself.
            string trimmed = fullName.TrimEnd('\\', '/');
            m_FullName = Path.GetFullPath(trimmed.Length == 0 ? fullName : trimmed);
        }

        public override string Name
        {
            get { return Path.GetFileName(m_FullName); }
        }

        public override string FullName
        {
            get { return m_FullName; }
        }

        public override bool IsRoot
        {
            get { return Path.GetDirectoryName(m_FullName) == null; }
        }

        internal override List<KeyValuePair<string, AbstractFile>> ListFiles(bool recurse)
        {
            List<KeyValuePair<string, AbstractFile>> files = new List<KeyValuePair<string, AbstractFile>>();
            foreach (string path in Directory.GetFiles(m_FullName, "*", recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                string relativeName = path.Substring(m_FullName.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
                files.Add(new KeyValuePair<string, AbstractFile>(relativeName, new DiskFile(path)));
            }
            return files;
        }

        internal override void Receive(IList<AbstractFile> files, IList<string> names, FileSystemEvents events, bool replaceExistingFiles)
        {
            long total = 0;
            foreach (AbstractFile file in files)
            {
                total += file.Size;
            }
            long processed = 0;
            byte[] buffer = new byte[65536];
            Directory.CreateDirectory(m_FullName);
            for (int i = 0; i < files.Count; i++)
            {
                string target = Path.Combine(m_FullName, names[i].Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
                if (File.Exists(target) && !replaceExistingFiles)
                {
                    throw new IOException("The file " + target + " already exists.");
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                using (Stream source = files[i].OpenRead())
                using (Stream destination = File.Create(target))
                {
                    int read;
                    while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        destination.Write(buffer, 0, read);
                        processed += read;
                        if (events != null)
                        {
                            events.OnByteProgression(files[i], processed, total);
                        }
                    }
                }
            }
        }
    }
}
