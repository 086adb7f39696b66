// Plain stand-in for Aspose.Email (which is not to be had): the Aspose.Email namespace.
// Save options for MapiMessage.Save, a MIME message loaded through MimeKit (for the IMAP append),
// and a licence class that never accepts a licence.
using System;
using System.IO;
using MimeKit;

namespace Aspose.Email
{
    public enum MailMessageSaveType { EmlFormat, EmlxFormat, HtmlFormat, OutlookMessageFormat }

    public class SaveOptions
    {
        SaveOptions(MailMessageSaveType saveType) { SaveType = saveType; }
        internal MailMessageSaveType SaveType { get; }
        public static SaveOptions DefaultEml { get { return new SaveOptions(MailMessageSaveType.EmlFormat); } }
        public static SaveOptions DefaultHtml { get { return new SaveOptions(MailMessageSaveType.HtmlFormat); } }
        public static SaveOptions CreateSaveOptions(MailMessageSaveType saveType) { return new SaveOptions(saveType); }
    }

    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("This is a stand-in for Aspose.Email; no licence can be applied to it.");
        }
    }

    public class MailMessage
    {
        internal readonly MimeMessage Mime;
        MailMessage(MimeMessage mime) { Mime = mime; }
        public static MailMessage Load(string path) { return new MailMessage(MimeMessage.Load(path)); }
        public string Subject { get { return Mime.Subject; } }
    }
}
