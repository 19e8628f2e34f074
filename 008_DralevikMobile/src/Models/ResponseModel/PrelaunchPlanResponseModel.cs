/*
 * Plan with an id, nullable total and monthly prices, and a PrelaunchPlan enum period.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Models.ResponseModel
{
    public class PrelaunchPlanResponseModel
    {
        public int Id { get; set; }
        
        public double? Price { get; set; }
        
        public double? PriceMonthly { get; set; }

        public PrelaunchPlan Period { get; set; }
    }
}
