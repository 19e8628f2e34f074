/*
 * Describes the outcome of editing a list as deleted, updated or created. The private constructor
 * means instances come only from the three static factory methods.
 */
using Dralevik.Mobile.Models.ResponseModel;

namespace Dralevik.Mobile.Models.Results
{
    public class EditListModelResult
    {
        private EditListModelResult()
        {

        }

        public ListResponseModel Model { get; private set; }
        public bool IsDeleted { get; private set; }

        public int ListId { get; private set; }

        /// <summary>
        /// Carries only the id. Model stays null and IsDeleted is true.
        /// </summary>
        public static EditListModelResult Deleted(int listId)
        {
            return new EditListModelResult
            {
                ListId = listId,
                IsDeleted = true,
            };
        }

        /// <summary>
        /// Takes ListId from the model, so model must not be null. IsDeleted stays false.
        /// </summary>
        public static EditListModelResult Updated(ListResponseModel model)
        {
            return new EditListModelResult
            {
                ListId = model.Id,
                Model = model,
            };
        }

        /// <summary>
        /// Builds the same shape as Updated: ListId comes from the model and IsDeleted stays false.
        /// </summary>
        public static EditListModelResult Created(ListResponseModel model)
        {
            return new EditListModelResult
            {
                ListId = model.Id,
                Model = model,
            };
        }


    }
}
