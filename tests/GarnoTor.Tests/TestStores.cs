/*
 * Builds a Unicode PST store with Aspose.Email holding one mail folder of count numbered messages
 * from a single sender, for tests that need more items than the sample. Disposing the store
 * completes the file before it is opened.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace GarnoTor.Tests
{
    static class TestStores
    {
        public static void WriteMailStore(string path, string folder, int count)
        {
            using (PersonalStorage pst = PersonalStorage.Create(path, FileFormatVersion.Unicode))
            {
                FolderInfo f = pst.RootFolder.AddSubFolder(folder, "IPF.Note");
                for (int i = 1; i <= count; i++)
                {
                    MapiMessage m = new MapiMessage();
                    m.Subject = "Message " + i;
                    m.SenderName = "Sender";
                    m.SenderEmailAddress = "sender@example.com";
                    m.Body = "Body " + i;
                    f.AddMessage(m);
                }
            }
        }
    }
}
