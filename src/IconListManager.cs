using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GalreNor
{
    /// <summary>
    /// Keeps one shell icon per file extension in a small and a large image list (same index in both).
    /// </summary>
    public class IconListManager
    {
        private readonly Dictionary<string, int> extensionIndex = new Dictionary<string, int>();
        private readonly ImageList smallImageList;
        private readonly ImageList largeImageList;

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            this.smallImageList = smallImageList;
            this.largeImageList = largeImageList;
        }

        /// <summary>Adds the icon of the file's type if its extension has none yet; returns its image index.</summary>
        public int AddFileIcon(string filePath)
        {
            // Lower-cased so ".TXT" and ".txt" share one icon; a file with no extension falls
            // under the empty key, so all such files share the first icon read.
            string extension = (Path.GetExtension(filePath) ?? "").ToLowerInvariant();
            int index;
            if (extensionIndex.TryGetValue(extension, out index))
                return index;

            // The index is taken before adding and holds for both lists only while nothing else
            // adds images to either list.
            index = smallImageList.Images.Count;
            smallImageList.Images.Add(IconReader.GetFileIcon(filePath, IconReader.IconSize.Small, false));
            largeImageList.Images.Add(IconReader.GetFileIcon(filePath, IconReader.IconSize.Large, false));
            extensionIndex.Add(extension, index);
            return index;
        }
    }
}
