/*
 * Defines thirteen profile navigation targets numbered from zero in declaration order, including
 * scroll targets, guest conversion and chat.
 */
namespace Dralevik.Mobile.ViewModels.Tabs
{
    public enum ProfileNavigationOption
    {
        PersonalInfo,

        MyOrders,

        PaymentMethods,

        ShippingAddress,

        OpenHowToEnable,

        OpenHowToSave,

        ScrollToUnsubscribeButton,

        ConvertFromGuest,

        AddCreditCard,

        ScrollToNotificationSettings,

        OpenTormeTorOrders,

        ManageLists,

        Chat
    }
}
