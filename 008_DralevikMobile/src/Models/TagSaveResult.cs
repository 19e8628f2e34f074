/*
 * Outcome of saving a tag: a success flag, the tag id, an optional rule id and rule name, the
 * original URL, error text and two availability flags.
 */
namespace Dralevik.Mobile.Models
{
    public class TagSaveResult
    {
        public bool IsSuccess { get; set; }
        public int TagId { get; set; }
        public int? RuleId { get; set; }
        public string RuleName { get; set; }
        public string OriginalUrl { get; set; }
        public string Error { get; set; }
        public bool IsCashbackAvailable { get; set; }
        public bool IsNRT { get; set; }
    }
}
