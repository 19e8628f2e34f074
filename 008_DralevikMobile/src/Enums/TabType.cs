/*
 * Identifies app tabs and sub-screens; several names are aliases that share one number.
 */
namespace Dralevik.Mobile.Enums
{
    public enum TabType
    {
        Home = 1,
        
        MyItems = 2,
        /// <summary>
        /// MyItemsByCategory and GetStarted equal MyItems (2), and TormeTorRetailers equals
        /// RecentlyVisitedRetailers (99), so a switch cannot separate them and ToString may print
        /// any alias.
        /// </summary>
        MyItemsByCategory = MyItems,
        GetStarted = MyItems,
        
        Notifications = 3,
        
        Coupons = 4,
        CouponsByCategory = 95,
        
        Stores = 5,
        Cashback = 6,
        NewSales = 96,
        SimpleRetailers = 97,
        RetailersWithCategories = 98,
        RecentlyVisitedRetailers = 99,
        TormeTorRetailers = RecentlyVisitedRetailers,
        
        Wallet = 7,
        Profile = 8,
        
        Product = 9,
    }
}
