/*
 * Data holder with no behavior: an integer szNo and five string properties.
 */
namespace ExMessageProperties
{
    public class ExMailHeaderClass
    {
        public int szNo { get; set; }
        public string szATTSTAT { get; set; }
        public string szDate { get; set; }
        public string szFrom { get; set; }
        public string szSubject { get; set; }
        public string szTYPE { get; set; }
    }
}
