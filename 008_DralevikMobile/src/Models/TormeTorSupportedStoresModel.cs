/*
 * List of supported stores with the time it was last updated. Each store has a rule id, a name and
 * a discount.
 */
using System;
using System.Collections.Generic;

namespace Dralevik.Mobile.Models
{
    public class TormeTorSupportedStoresModel
    {
        public List<SupportedStoreModel> Stores { get; set; }

        public DateTime LastUpdate { get; set; }
    }

    public class SupportedStoreModel
    {
        public int RuleId { get; set; }
        public string Name { get; set; }
        public double Discount { get; set; }
    }
}
