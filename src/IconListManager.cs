/*
 * Keeps one icon per file extension in two paired image lists and returns the shared image index
 * for a file path.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GarnoTor
{
    public class IconListManager
    {
        private readonly Dictionary<string, int> _extensionList = new Dictionary<string, int>();
        private readonly ImageList _smallImageList;
        private readonly ImageList _largeImageList;

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            _smallImageList = smallImageList;
            _largeImageList = largeImageList;
        }

        public int AddFileIcon(string filePath)
        {
            // Lower-casing makes a.TXT and b.txt share one entry, so the icon is extracted only
            // for the first file of each extension.
            string extension = Path.GetExtension(filePath).ToLower();
            if (!_extensionList.ContainsKey(extension))
            {
                Icon icon = Icon.ExtractAssociatedIcon(filePath);
                _smallImageList.Images.Add(icon);
                _largeImageList.Images.Add(icon);
                // The index comes from the small list and matches the large list only while both
                // receive images in step.
                _extensionList.Add(extension, _smallImageList.Images.Count - 1);
            }
            return _extensionList[extension];
        }
    }
}
