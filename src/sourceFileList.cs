using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using ExMessageProperties;

namespace GarnoTor
{
    public class sourceFileList
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public List<clsFolderList> FolderList { get; set; }
    }

    public class clsFolderList
    {
        public FolderInfo folderInfo { get; set; }
        public TreeNode TreeNode { get; set; }
        public List<MapiMessage> MessageList { get; set; }
        public List<ExMailHeaderClass> MessageHeaderList { get; set; }
    }
}
