/*
 * One review's text, author and numeric rating, with a timestamp kept as an untyped object.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Reviews
{
    public class ReviewModel
    {
        public string Content { get; set; }

        public string Author { get; set; }

        public double Rating { get; set; }

        public object ReviewedAt { get; set; }

        /// <summary>
        /// A null Author gives null, and this value is never serialized.
        /// </summary>
        [JsonIgnore]
        public string AuthorToUpper => Author?.ToUpper();
    }
}
