// STAND-IN for SevenZipSharp and the native 7-zip library (7z64.dll / 7z86.dll) it loads.
// Neither can be had here, so this assembly (AssemblyName SevenZipSharp, namespace SevenZip)
// gives only the members GalreNor calls, over the framework's System.IO.Compression.ZipArchive
// (an .olm is a zip). It names entries as 7-zip does on Windows: the parts of the path joined
// by "\", no trailing separator on a folder, and Index = the entry's place in the archive's
// entry list (0-based). Extracting writes each entry to folder\FileName, making folders as
// needed; "\" is turned into the platform's separator here, so it works on Windows and Linux.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;

namespace SevenZip
{
    /// <summary>Stand-in: there is no native library to load, so setting its path does nothing.</summary>
    public abstract class SevenZipBase
    {
        public static void SetLibraryPath(string libraryPath)
        {
        }
    }

    /// <summary>One entry of the archive as 7-zip lists it.</summary>
    public struct ArchiveFileInfo
    {
        public int Index { get; set; }
        public string FileName { get; set; }
        public bool IsDirectory { get; set; }
    }

    /// <summary>Reads a zip archive. The entry list is read once; the file is opened again for each extraction.</summary>
    public sealed class SevenZipExtractor : SevenZipBase
    {
        private readonly string archivePath;
        private readonly ReadOnlyCollection<ArchiveFileInfo> files;

        public SevenZipExtractor(string archiveFullName)
        {
            archivePath = archiveFullName;
            var list = new List<ArchiveFileInfo>();
            using (ZipArchive zip = ZipFile.OpenRead(archivePath))
            {
                int index = 0;
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string name = entry.FullName;
                    bool isDirectory = name.EndsWith("/") || name.EndsWith("\\");
                    list.Add(new ArchiveFileInfo
                    {
                        Index = index++,
                        FileName = name.Replace('/', '\\').TrimEnd('\\'),
                        IsDirectory = isDirectory,
                    });
                }
            }
            files = list.AsReadOnly();
        }

        public ReadOnlyCollection<ArchiveFileInfo> ArchiveFileData => files;

        public void ExtractFiles(string directory, params int[] indexes)
        {
            Extract(directory, indexes);
        }

        public void ExtractFiles(string directory, params string[] fileNames)
        {
            var indexes = new List<int>();
            foreach (string fileName in fileNames)
            {
                int found = -1;
                foreach (ArchiveFileInfo info in files)
                {
                    if (info.FileName == fileName) { found = info.Index; break; }
                }
                if (found < 0)
                    throw new ArgumentOutOfRangeException(nameof(fileNames), "File \"" + fileName + "\" was not found in the archive file table.");
                indexes.Add(found);
            }
            Extract(directory, indexes.ToArray());
        }

        private void Extract(string directory, int[] indexes)
        {
            string root = ToLocalPath(directory);
            using (ZipArchive zip = ZipFile.OpenRead(archivePath))
            {
                foreach (int index in indexes)
                {
                    ArchiveFileInfo info = files[index];
                    string target = Path.Combine(root, ToLocalPath(info.FileName));
                    if (info.IsDirectory)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream source = zip.Entries[index].Open())
                    using (FileStream destination = new FileStream(target, FileMode.Create, FileAccess.Write))
                    {
                        source.CopyTo(destination);
                    }
                }
            }
        }

        // The program builds paths with "\"; on Linux that must become "/".
        private static string ToLocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
