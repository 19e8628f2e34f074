/*
 * Bonus record holding a long id, a kind string and a double value, with no JSON key attributes.
 */
namespace Dralevik.Mobile.Models.ResponseModel
{
    public class BonusResponseModel
    {
        public long Id { get; set; }

        public string Kind { get; set; }

        public double Value { get; set; }
    }
}
