/*
 * A JSON array of SimilarTag objects deserializes directly into this list subclass.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class SimilarTagsResponseModel : List<SimilarTag>
    {
    }
}
