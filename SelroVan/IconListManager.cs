using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SelroVan
{
    /// <summary>
    /// Keeps one icon per file type in a small and a large image list, so a list view can show each
    /// file with the icon of its type.
    /// </summary>
    public class IconListManager
    {
        private readonly ImageList smallImageList;
        private readonly ImageList largeImageList;
        private readonly Dictionary<string, int> extensionIndex = new Dictionary<string, int>();

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            this.smallImageList = smallImageList;
            this.largeImageList = largeImageList;
        }

        /// <summary>Adds the icon of the file's type, once per extension, and returns its image index.</summary>
        public int AddFileIcon(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLowerInvariant();
            int index;
            if (!extensionIndex.TryGetValue(extension, out index))
            {
                using (Icon icon = Icon.ExtractAssociatedIcon(filePath) ?? SystemIcons.WinLogo)
                {
                    smallImageList.Images.Add(icon);
                    largeImageList.Images.Add(icon);
                }
                index = smallImageList.Images.Count - 1;
                extensionIndex.Add(extension, index);
            }
            return index;
        }
    }
}
