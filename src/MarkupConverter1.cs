/*
 * Converts RTF text to HTML by delegating to the RtfPipe library.
 */
namespace MarkupConverter
{
    public class MarkupConverter1
    {
        public string ConvertRtfToHtml(string rtfText)
        {
            return RtfPipe.Rtf.ToHtml(rtfText);
        }
    }
}
