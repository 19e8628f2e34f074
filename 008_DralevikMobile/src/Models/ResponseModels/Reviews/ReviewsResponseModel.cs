/*
 * Holds the review list, the per-star counts and the average rating, which arrives as a string
 * rather than a number.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.ResponseModels.Reviews
{
    public class ReviewsResponseModel
    {
        public List<ReviewModel> Reviews { get; set; }
        public GroupedRatings GroupedRatings { get; set; }
        public string AverageRating { get; set; }
    }
}
