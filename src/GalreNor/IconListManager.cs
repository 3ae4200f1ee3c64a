// SHELL: to be written (issue 4)
using System.Windows.Forms;

namespace GalreNor
{
    public class IconListManager
    {
        public IconListManager(ImageList smallImageList, ImageList largeImageList) { }
        public int AddFileIcon(string filePath) { return -1; }
    }
}
