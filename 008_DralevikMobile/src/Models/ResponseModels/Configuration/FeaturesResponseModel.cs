/*
 * A JSON object whose values are themselves objects deserializes straight into this string-keyed
 * dictionary of JObject.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Dralevik.Mobile.Models.ResponseModels.Configuration
{
    public class FeaturesResponseModel : Dictionary<string, JObject>
    {
    }
}
