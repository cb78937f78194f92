// Stand-in for Xceed FileSystem's AbstractFolder (the Xceed libraries are not served here):
// a folder on disk (DiskFolder) or in a zip archive (ZippedFolder, ZipArchive). Files are
// selected by wildcard masks and written in one go into the destination folder.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Xceed.FileSystem
{
    public abstract class AbstractFolder : FileSystemItem
    {
        public abstract bool IsRoot { get; }

        /// <summary>The files under this folder, keyed by their path relative to it ('/'-separated).</summary>
        internal abstract List<KeyValuePair<string, AbstractFile>> ListFiles(bool recurse);

        /// <summary>Writes the files into this folder under the given relative names.</summary>
        internal abstract void Receive(IList<AbstractFile> files, IList<string> names, FileSystemEvents events, bool replaceExistingFiles);

        /// <summary>Lets a folder keep its host open while several of its files are read.</summary>
        internal virtual void BeginRead()
        {
        }

        internal virtual void EndRead()
        {
        }

        public AbstractFile[] GetFiles(bool recurse, params object[] filters)
        {
            List<AbstractFile> files = new List<AbstractFile>();
            foreach (KeyValuePair<string, AbstractFile> item in Select(recurse, filters))
            {
                files.Add(item.Value);
            }
            return files.ToArray();
        }

        /// <summary>
        /// Copies the files that match any of the filters (wildcard masks; none or an empty one
        /// takes every file) into destinationFolder, reproducing their folders below this one.
        /// </summary>
        public void CopyFilesTo(FileSystemEvents events, object userData, AbstractFolder destinationFolder, bool recurse, bool replaceExistingFiles, params object[] filters)
        {
            BeginRead();
            try
            {
                List<AbstractFile> files = new List<AbstractFile>();
                List<string> names = new List<string>();
                foreach (KeyValuePair<string, AbstractFile> item in Select(recurse, filters))
                {
                    names.Add(item.Key);
                    files.Add(item.Value);
                }
                destinationFolder.Receive(files, names, events, replaceExistingFiles);
            }
            finally
            {
                EndRead();
            }
        }

        private List<KeyValuePair<string, AbstractFile>> Select(bool recurse, object[] filters)
        {
            List<KeyValuePair<string, AbstractFile>> selected = new List<KeyValuePair<string, AbstractFile>>();
            foreach (KeyValuePair<string, AbstractFile> item in ListFiles(recurse))
            {
                if (Matches(item.Key, item.Value.Name, filters))
                {
                    selected.Add(item);
                }
            }
            return selected;
        }

        // A mask holding a folder separator is matched against the relative path, any other
        // mask against the file name, ignoring case as Windows does.
        private static bool Matches(string relativeName, string name, object[] filters)
        {
            if (filters == null || filters.Length == 0)
            {
                return true;
            }
            foreach (object filter in filters)
            {
                string mask = filter as string;
                if (string.IsNullOrEmpty(mask))
                {
                    return true;
                }
                mask = mask.Replace('\\', '/');
                string pattern = "^" + Regex.Escape(mask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                if (Regex.IsMatch(mask.IndexOf('/') >= 0 ? relativeName : name, pattern, RegexOptions.IgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
