/*
 * A user list with its name, privacy flag, description and shortened link.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Lists
{
    public class ListModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool MakeItPrivate { get; set; }

        public string Description { get; set; }

        public string ShortenUrl { get; set; }

        /// <summary>
        /// JsonIgnore keeps this out of JSON in both directions, so it holds only a message set in
        /// code.
        /// </summary>
        [JsonIgnore]
        public string ErrorMessage { get; set; }
    }
}
