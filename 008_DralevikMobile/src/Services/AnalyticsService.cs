/*
 * Sends analytics events and error reports to several back ends: App Center analytics and crash
 * reporting, plus the Firebase, Braze, AppsFlyer and Alooma services, which are resolved from the
 * Autofac container each time a property is read. Screen views go to App Center, Firebase and
 * Alooma on the calling thread. Generic events go to App Center and Firebase from a thread-pool
 * task. Errors go to App Center Crashes, some on the calling thread and some in the background.
 * User identity is pushed to the back ends by SetupUser or SetupUserAfterLogin; the latter reads a
 * static one-shot sign-up flag and static attribution fields. The nested constant classes hold the
 * event names, keys and values shared with callers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Autofac;
using Dralevik.Mobile.Log;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Interfaces.AnalyticServices;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// Instance members depend on services resolved from the container. The static TrackException,
    /// TrackWebException and TrackError need no instance and use only Logger and App Center
    /// Crashes.
    /// </summary>
    public class AnalyticsService
    {
        /// <summary>
        /// String constants for Alooma events. Inside this class only PAGE_VIEW_EVENT_NAME,
        /// SOURCE_EVENT_KEY, SOURCE_PAGE_EVENT_KEY and ELEMENT_NAME_EVENT_KEY are read, by
        /// TrackScreen and LogAloomaEvent. Because these are const, their values are compiled into
        /// every calling assembly, so changing one needs those callers rebuilt. The strings are
        /// sent verbatim, so two constants with the same text produce the same value downstream.
        /// </summary>
        public static class Alooma
        {
            
            #region Alooma event values
            /// <summary>
            /// TrackScreen sends every screen view to Alooma under this event name, with the screen
            /// name as the source page.
            /// </summary>
            public const string PAGE_VIEW_EVENT_NAME = "page_view";
            public const string CLICK_EVENT_NAME = "click";
            public const string DEV_LOG_EVENT_NAME = "dev_log";

            //event keys
            public const string SOURCE_EVENT_KEY = "source";
            /// <summary>
            /// LogAloomaEvent adds this key and SOURCE_EVENT_KEY to every Alooma payload with
            /// Dictionary.Add, so caller arguments must not already contain either key.
            /// </summary>
            public const string SOURCE_PAGE_EVENT_KEY = "source_page";
            public const string SECTION_EVENT_KEY = "page_section";
            /// <summary>
            /// LogAloomaEvent reads this key only to append the element name to its log line; the
            /// value still goes to Alooma with the rest of the arguments.
            /// </summary>
            public const string ELEMENT_NAME_EVENT_KEY = "element_name";
            public const string TEXT_EVENT_KEY = "text";
            public const string SOCIAL_LOGIN_PAYLOAD_EVENT_KEY = "social_login_payload";
            public const string SOCIAL_LOGIN_RESPONSE_EVENT_KEY = "social_login_response";
            public const string PREDICT_NRT_SAVE_EVENT_KEY = "predict_nrt_save";
            public const string ACTUAL_NRT_SAVE_EVENT_KEY = "actual_nrt_save";
            
            public const string URL_EVENT_KEY = "url";

            //event values
            
            //Source
            public const string SOURCE_APP_EVENT_VALUE = "mobile_app";
            public const string SOURCE_INAPP_EVENT_VALUE = "mobile_inapp";
            public const string SOURCE_EXTENSION_EVENT_VALUE = "mobile_extension";


            //Sections

            //Onboarding
            public const string ONBOARDING_WALKTHROUGHT_STRATEGY = "walkthrought_strategy";
            public const string ONBOARDING_HOW_TO_ENABLE_STRATEGY = "how_to_enable_strategy";
            public const string ONBOARDING_HOW_TO_ENABLE_INAPP = "how_to_enable_inapp";
            public const string ONBOARDING_HOW_TO_ENABLE_REDIRECT = "how_to_enable_redirect";
            
            //Authorization
            public const string GETSTARTED_GUEST_CREATED_EVENT_VALUE = "getstarted_guest_created";
            public const string MAINAUTHORIZATION_GUEST_CREATED_EVENT_VALUE = "mainauthorization_guest_created";

            //Elements

            public const string UNDO_ELEMENT_NAME = "undo";
            public const string DELETE_ELEMENT_NAME = "delete";
            public const string MUTE_ELEMENT_NAME = "mute";
            public const string UNMUTE_ELEMENT_NAME = "unmute";
            public const string CLOSE_ELEMENT_NAME = "close";
            public const string UNFULFILL_ELEMENT_NAME = "unfulfill";
            public const string FULFILL_ELEMENT_NAME = "fulfill";
            public const string LONG_PRESS_ELEMENT_NAME = "long_press";
            public const string PUSH_NOTIFICATION_ELEMENT_NAME = "push_notification";
            public const string SAVE_ELEMENT_NAME = "save";
            public const string GOT_IT_ELEMENT_NAME = "got_it";
            public const string RETRY_ELEMENT_NAME = "retry";
            public const string CONTINUE_ELEMENT_NAME = "continue";
            public const string CONTINUE_SHOPPING_ELEMENT_NAME = "continue_shopping";
            public const string SELECT = "select";
            public const string SELECT_ALL = "select_all";
            public const string GET_COUPON_ELEMENT_NAME = "get_coupon";
            public const string AD_PACKAGE_CARD_ELEMENT_NAME = "ad_package_card";
            public const string TAG_MENU_ELEMENT_NAME = "tag_menu";
            public const string SEE_ALL_ELEMENT_NAME = "see_all";
            public const string SEE_MORE_ELEMENT_NAME = "see_more";
            public const string RETAILER_ELEMENT_NAME = "retailer";
            public const string AD_PACKAGE_ELEMENT_NAME = "ad_package";
            public const string TAG_ELEMENT_NAME = "tag";
            public const string TITLE_ELEMENT_NAME = "title";
            public const string DOTS_ELEMENT_NAME = "3_dots";
            public const string CASHBACK_ELEMENT_NAME = "cashback";
            public const string CASHBACK_PLUS_ELEMENT_NAME = "cashback_plus";
            public const string PLUS_ELEMENT_NAME = "plus";
            public const string CONTENT_CARD_ELEMENT_NAME = "content_card";
            public const string NOTIFICATION_ELEMENT_NAME = "notification";
            public const string CLEAR_NOTIFICATIONS_ELEMENT_NAME = "clear_all";
            public const string SHOW_MORE_NOTIFICATIONS_ELEMENT_NAME = "show_more";
            public const string SHOW_LESS_NOTIFICATIONS_ELEMENT_NAME = "show_less";
            public const string NOTIFICATION_MENU_ELEMENT_NAME = "notification_menu";
            public const string CANCEL_ELEMENT_NAME = "cancel";
            public const string CROSS_ELEMENT_NAME = "cross";
            public const string OVERLAY_ELEMENT_NAME = "overlay";
            public const string INPUT_ELEMENT_NAME = "input";
            public const string INPUT_AUTOCOMPLETE_ELEMENT_NAME = "input_autocomplete";
            public const string CLEAR_ELEMENT_NAME = "clear";
            public const string REMOVE_ELEMENT_NAME = "remove";
            public const string REMOVE_FAVORITE_ELEMENT_NAME = "remove_favorite";
            public const string ADD_FAVORITE_ELEMENT_NAME = "add_favorite";
            public const string PROPERTY_SELECT_ELEMENT_NAME = "property_select";
            public const string NOTIFY_SELECT_ELEMENT_NAME = "notify_select";
            public const string BRAND_ELEMENT_NAME = "brand";
            public const string LIST_ELEMENT_NAME = "list";
            public const string ADD_TO_LIST_ELEMENT_NAME = "add_to_list";
            public const string JOIN_WAIT_LIST_ELEMENT_NAME = "join_wait_list";
            public const string RESET_ELEMENT_NAME = "reset";
            public const string SHARE_ELEMENT_NAME = "share";
            public const string GO_SHOPPING_ELEMENT_NAME = "go_shopping";
            public const string READ_MORE_ELEMENT_NAME = "read_mode";
            public const string TOGGLE_ELEMENT_NAME = "toggle";
            public const string CREATE_LIST_ELEMENT_NAME = "create_list";
            public const string CREATE_NEW_LIST_ELEMENT_NAME = "create_new_list";
            public const string SELECT_LIST_ELEMENT_NAME = "select_list";
            public const string SIMILAR_PRODUCT_ELEMENT_NAME = "similar_product";
            public const string HOW_TO_ENABLE = "how_to_enable";
            public const string HOW_TO_SAVE = "how_to_save";
            public const string UNSUBSCRIBE_ELEMENT_NAME = "unsubscribe";
            
            //Main Authorisation
            public const string LOGIN_ELEMENT_NAME = "login";
            public const string FORGOT_PASSWORD_ELEMENT_NAME = "forgot_password";
            public const string CONTINUE_AS_GUEST_ELEMENT_NAME = "continue_as_guest";
            public const string PRIVACY_ELEMENT_NAME = "privacy";
            public const string TERMS_ELEMENT_NAME = "terms";
            
            //Get Started
            public const string SIGN_IN_ELEMENT_NAME = "sign_in";
            public const string SIGN_UP_ELEMENT_NAME = "sign_up";
            
            //Karma Wallet
            public const string MORE_ELEMENT_NAME = "more";
            public const string BALANCE_ELEMENT_NAME = "balance";
            public const string EDIT_ELEMENT_NAME = "edit";
            public const string WITHDRAW_ELEMENT_NAME = "withdraw";
            public const string BROWSE_STORES_ELEMENT_NAME = "browse_stores";
            public const string TRANSACTION_ELEMENT_NAME = "transactions";
            public const string CONNECT_WITH_PAYPAL_ELEMENT_NAME = "connect_with_paypal";
            public const string EDIT_ITEM_ELEMENT_NAME = "edit_item";
            public const string BACK_ELEMENT_NAME = "back";
            public const string PERIODS_ELEMENT_NAME = "periods";
            public const string NOTIFY_ELEMENT_NAME = "notify";
            public const string DATA_PICKER_ELEMENT_NAME = "data_picker";
            public const string QUESTION_ELEMENT_NAME = "question";
            public const string COUPONS_ELEMENT_NAME = "coupons";
            public const string COUPON_ELEMENT_NAME = "coupon";
            public const string RELATED_STORES_ELEMENT_NAME = "related_stores";
            public const string TOOLTIP_ELEMENT_NAME = "tooltip";
            public const string DEALS_ELEMENT_NAME = "deals";
            public const string SCAN_COUPONS_ELEMENT_NAME = "scan_coupons";
            public const string STOP_SCAN_ELEMENT_NAME = "stop_scan";
            public const string COLLECT_ELEMENT_NAME = "collect";
            public const string RESET_PASSWORD_ELEMENT_NAME = "reset_password";
            public const string YES_ELEMENT_NAME = "yes";
            public const string BUY_NOW_ELEMENT_NAME = "buy_now";
            public const string PROPERTIES_ELEMENT_NAME = "properties";
            public const string NEW_LIVE_COUPONS_ELEMENT_NAME = "new_live_coupons";
            public const string CREATE_ACCOUNT_ELEMENT_NAME = "create_account";
            public const string POLICY_ELEMENT_NAME = "policy";
            public const string AUTORIZATION_ELEMENT_NAME = "authorisation";
            public const string BACKWARD_ELEMENT_NAME = "lef_arrow";
            public const string FORWARD_ELEMENT_NAME = "right_arrow";
            public const string STOP_LOADING_ELEMENT_NAME = "stop";
            public const string REFRESH_ELEMENT_NAME = "refresh";
            public const string LOAD_MORE_ELEMENT_NAME = "load_more";
            public const string LETTER_ELEMENT_NAME = "letter";
            public const string SHARE_EXTENSION_ELEMENT_NAME = "share_extension";

            //Payment Area
            public const string ADD_CREDITCARD_ELEMENT_NAME = "add_creditcard";
            public const string SAVE_CREDITCARD_ELEMENT_NAME = "save_creditcard";
            public const string SAVE_CREDITCARD_SUCCESSFUL_ELEMENT_NAME = "save_creditcard_successful";
            public const string SAVE_CARD_BILLING_SUCCESSFUL_ELEMENT_NAME = "save_card_billing_successful";
            public const string SAVE_CARD_BILLING_ELEMENT_NAME = "save_card_billing";
            public const string REMOVE_CREDITCARD_ELEMENT_NAME ="remove_creditcard";
            public const string SAVE_BILLING_ADDRESS_ELEMENT_NAME = "save_billing_address";
            public const string SAVE_SHIPPING_ADDRESS_ELEMENT_NAME = "save_shipping_address";
            public const string ADD_SHIPPING_ADDRESS_ELEMENT_NAME = "add_shipping_address";
            public const string SAVE_SHIPPING_ADDRESS_SUCCESSFUL_ELEMENT_NAME = "save_shipping_address_successful";
            public const string REMOVE_SHIPPING_ADDRESS_ELEMENT_NAME = "remove_shipping_address";
            public const string REMOVE_CREDIT_CARD_ELEMENT_NAME = "remove_credit_card";
            public const string BUY_ELEMENT_NAME = "buy";
            public const string CHECK_AVAILABILITY_ELEMENT_NAME = "check_availability";
            public const string SWIPE_TO_BUY_ELEMENT_NAME = "swipe_to_buy";
            public const string EDIT_SHIPPING_ADDRESS_ELEMENT_NAME = "edit_shipping_address";
            public const string KARMAGIVES_DONATION_INFO_ELEMENT_NAME = "karmagives_donation";
            public const string CHANGE_CREDITCARD_ELEMENT_NAME = "change_creditcard";
            public const string TORMETOR_RETAILER_ELEMENT_NAME = "tormetor_retailer";
            public const string TORMETOR_ACCEPT_INTRO_ELEMENT_NAME = "tormetor_intro_accept";
            public const string TORMETOR_LEARN_MORE_INTRO_ELEMENT_NAME = "tormetor_intro_learn_more";
            public const string TORMETOR_LEARN_MORE_CONTINUE_ELEMENT_NAME = "tormetor_learn_more_continue";
            public const string MANAGE_LISTS_ELEMENT_NAME = "manage_lists";
            public const string SELECT_DELIVERY_ELEMENT_NAME = "select_delivery";
            public const string SELECT_SHIPPING_ADDRESS_ELEMENT_NAME = "select_shipping_address";
            public const string SELECT_PAYMENT_ELEMENT_NAME = "select_payment_method";
            public const string EDIT_CREDIT_CARD_PAGE_NAME = "edit_creditcard";
            public const string SELECT_CREDIT_CARD_ELEMENT_NAME = "select_creditcard";
            public const string EDIT_CREDIT_CARD_ELEMENT_NAME = "edit_creditcard";
            public const string MARK_AS_DEFAULT_ELEMENT_NAME = "mark_as_default";
            public const string SAME_AS_ELEMENT_NAME = "same_as";
            public const string HELP_CENTER_ELEMENT_NAME = "help_center";
            public const string ADD_FAVORITE_RETAILER_ELEMENT_NAME = "add_favorite_store";
            public const string FAVORITE_RETAILER_ELEMENT_NAME = "favorite_retailer";
            public const string FAVORITE_RETAILER_BANNER_ELEMENT_NAME = "favorite_retailers_banner";

            public const string OUT_OF_STOCK_TOAST_PAGE_NAME = "out_of_stock_toast";
            public const string GENERAL_ERROR_TOAST_PAGE_NAME = "general_error_toast";

            public const string SAVE_LATER_ELEMENT_NAME = "save_later";
            public const string GENDER_ELEMENT_NAME = "gender";
            public const string CURRENCY_ELEMENT_NAME = "currency";
            public const string BIRTHDAY_ELEMENT_NAME = "birthdate";
            public const string PUSH_NOTIFICATIONS_ELEMENT_NAME = "push_notifications";
            public const string SETTINGS_ELEMENT_NAME = "settings";
            public const string RETAILER_PROMOTIONS_ELEMENT_NAME = "retailer_promotions";
            public const string MOBILE_PUSH_ELEMENT_NAME = "mobile_push";
            public const string EMAIL_PUSH_ELEMENT_NAME = "email_push";
            public const string OPEN_NATIVE_BROWSER_ELEMENT_NAME = "open_native_browser";
            public const string PERSONAL_INFO_ELEMENT_NAME = "personal_info";
            public const string MY_ORDERS_ELEMENT_NAME = "my_orders";
            public const string GO_TO_ELEMENT_NAME = "go_to";
            public const string PAYMENT_METHODS_ELEMENT_NAME = "payment_methods";
            public const string SHIPPING_ADDRESS_ELEMENT_NAME = "shipping_address";
            public const string KARMA_CASH_ELEMENT_NAME = "karma_cash";
            public const string STORE_ELEMENT_NAME = "store";
            public const string SORT_ELEMENT_NAME = "sort_by";
            public const string OPTION_ELEMENT_NAME = "option";
            public const string FACEBOOK_ELEMENT_NAME = "facebook";
            public const string TWITTER_ELEMENT_NAME = "twitter";
            public const string INSTAGRAM_ELEMENT_NAME = "instagram";
            public const string FIRST_NAME_ELEMENT_NAME = "first_name";
            public const string LAST_NAME_ELEMENT_NAME = "last_name";

            //Walkthrough on boarding
            public const string GET_STARTED_ELEMENT_NAME = "get_started_onboarding";
            public const string SKIP_ELEMENT_NAME = "skip";
            public const string SWIPE_ELEMENT_NAME = "swipe";
            public const string NEXT_ELEMENT_NAME = "next";
            public const string WALKTHROUGH_DONE_ELEMENT_NAME = "walkthrought_done";
            public const string WALKTHROUGH_ALLOW_NOTIFICATIONS_ELEMENT_NAME = "walkthrough_allow_notifications";
            public const string WALKTHROUGH_SKIP_NOTIFICATIONS_ELEMENT_NAME = "walkthrough_skip_notifications";
            // Track Image On-boarding
            public const string CHAT_ELEMENT_NAME = "chat";
            #endregion

            //Page Sections
            public const string PERSONALIZED_NOTIFICATIONS_SECTION_NAME = "personalized_notifications";
            public const string EDIT_TAG_SETTINGS_SECTION = "edit_tag_settings";
            public const string COUPONS_SECTION = "coupons";
            public const string MULTISELECT_MENU_SECTION_NAME = "multiselect_menu";
            public const string MULTISELECT_TOOLTIP_SECTION_NAME = "multiselect_tooltip";
            public const string NOTIFICATION_MENU = "notification_menu";
            public const string GROUP_SLIDER_SECTION = "group_slider";
            public const string ABOUT_SECTION_NAME = "about";
            public const string NOTES_SECTION_NAME = "notes";
            public const string FAQ_SECTION_NAME = "faq";
            public const string SOCIAL_SECTION_NAME = "social_media";
            public const string SIMILAR_TAGS_SECTION_NAME = "similar_tags";
            public const string CLICKS_JOURNEY_SECTION = "clicks_journey";
            public const string TRANSACTIONS_SECTION = "transactions";
            public const string PAYOUTS_SECTION = "payouts";
            public const string GET_STARTED_SECTION = "get_started";
            public const string HEADER_SECTION_NAME = "header";
            public const string FOOTER_SECTION_NAME = "footer";

            // Event Keys
            public const string ABSOLUTE_POSITION_EVENT_KEY = "absolute_position";
            public const string RELATIVE_POSITION_EVENT_KEY = "relative_position";
            public const string PRIORITY_EVENT_KEY = "priority";
            
            public const string COUPON_TEXT = "coupon_text"; 
            public const string LIST_ID_KEY = "list_id";
            public const string BRAND_ID_KEY = "brand_id";
            public const string TRANSACTION_ORDER_ID_KEY = "order_id";
            public const string TRANSACTION_CLICK_ID_KEY = "click_id";
            public const string STORE_NAME_KEY = "store_name";
            public const string WALKTHROUGH_SLIDE_ID_KEY = "walkthrough_slide_id";
            public const string PRODUCT_TAG_ID = "product_tag_id";
            
            // Event Page Names

            public const string EDIT_ITEM_PAGE_NAME = "edit_item";

            public const string BULK_MUTE_NAME = "bulk_mute";
            public const string BULK_FULFILL_NAME = "bulk_fulfill";
            public const string BULK_LIST_NAME = "bulk_list";
            public const string BULK_DELETE_NAME = "bulk_delete";
            // Alert
            public const string DELETE_TOAST_NAME = "delete_toaster";
            public const string MUTE_TOAST_NAME = "mute_toaster";
            public const string UNMUTE_TOAST_NAME = "unmute_toaster";
            public const string ERROR_TOAST_NAME = "error_toaster";
            public const string FULFILL_TOAST_NAME = "fulfill_toaster";
            public const string LIST_TOAST_NAME = "list_toaster";
            public const string UNDO_DELETE_NOTIFICATION_NAME = "undo_delete";
            public const string CLOSE_MUTE_NOTIFICATION_NAME = "close_mute";
            public const string NOTIFICATIONS_PAGE_NAME = "notifications";
            public const string EXTERNAL_SAVE_PAGE = "external_browser";
            public const string SEARCH_SOURCE_NAME = "search";
            public const string PROFILE_PAGE_NAME = "profile";
            public const string TAG_SAVED_PAGE_NAME = "tag_saved";
            public const string SAVE_ALL_PAGE_NAME = "tags_save_all";
            public const string DELETE_LIST_PAGE_NAME = "delete_list";
            public const string REMOVE_ALL_NOTIFICATIONS_PAGE_NAME = "remove_notifications";
            public const string REMOVE_CREDIT_CARD_PAGE_NAME = "remove_credit_card";
            public const string REMOVE_SHIPPING_ADDRESS_PAGE_NAME = "remove_shipping_address";
            public const string ERROR_PAGE_NAME = "error";
            public const string WITHDRAW_ERROR_PAGE_NAME = "withdraw_error";
            public const string STRIPE_CARD_ERROR_PAGE_NAME = "stripe_card_error";
            public const string STRIPE_BE_CARD_ERROR_PAGE_NAME = "stripe_be_card_error";
            public const string GENERAL_CARD_ERROR_PAGE_NAME = "general_card_error";
            public const string CONNECTION_LOST_ERROR_PAGE_NAME = "connection_lost";
            public const string RESET_PASSWORD_PAGE_NAME = "reset_password";
            public const string UPDATE_REQUERED_PAGE_NAME = "update_required";
            public const string UPDATE_NEWVERSION_PAGE_NAME = "update_newversion";
            public const string INAPP_NOCONNECTION_PAGE_NAME = "inapp_noconnection";
            public const string GOOGLEAUTH_ERROR_PAGE_NAME = "googleauth_error";

            public const string UPDATE_PAGE_NAME = "update";
            public const string SHARE_PAGE_NAME = "share";
            public const string REMOVE_LIST_PAGE_NAME = "remove_list";
            public const string REMOVE_NOTIFICATION_PAGE_NAME = "remove_notification";
            public const string SAVE_PROFILE_PAGE_NAME = "save_profile";
            public const string USUBSCRIBE_PAYPAL_PAGE_NAME = "unsubscribe_paypal";
            public const string NO_SIMILAR_ITEMS_PAGE_NAME = "no_similar_items";
            public const string TAG_NOT_SAVED_PAGE_NAME = "tag_not_saved";
            public const string REMOVE_TAG_PAGE_NAME = "remove_tag";
            public const string UPDATE_SUCCESS_PAGE_NAME = "update_success";
            public const string NOTIFICATIONS_NOT_REMOVED_PAGE_NAME = "notifications_not_removed";
            public const string DATA_PICKER_PAGE_NAME = "data_picker";
            public const string CURRENCY_PAGE_NAME = "currency";
            public const string CHOOSE_GENDER_PAGE_NAME = "choose_gender";
            public const string HOW_TO_ENABLE_ONBOARDING_PAGE_NAME = "how_to_enable_onboarding";
            public const string NRT_HOME_PAGE = "not_product_popup";
            public const string PRODUCT_PAGE_NAME = "product_page";

            public const string EDIT_PROPERTIES_PAGE_NAME = "edit_properties";
            public const string ITEM_ALERT_NOTIFICATION_PAGE_NAME = "item_alert";
            public const string PROMOTIONS_ACTIVITY_NOTIFICATION_PAGE_NAME = "promotion_activity";
            public const string CHAT_PAGE_VIEW = "chat_window";
            public const string PERSONAL_INFO_PAGE_NAME = "personal_info";
            public const string PAYMENT_METHODS_PAGE_NAME = "payment_methods";
            public const string MY_ORDERS_PAGE_NAME = "my_orders";
            public const string SHIPPING_ADDRESS_PAGE_NAME = "shipping_address";
        }

        /// <summary>
        /// Keys and one event name not tied to a single back end. None of them is read inside this
        /// class.
        /// </summary>
        public static class Common
        {
            public const string USER_ID_EVENT_KEY = "user_id";
            public const string USER_EMAIL_EVENT_KEY = "user_email";
            public const string RULE_ID_EVENT_KEY = "rule_id";
            public const string TAG_ID_EVENT_KEY = "tag_id";
            public const string RETAILER_ID_EVENT_KEY = "retailer_id";
            public const string COUPON_ID_EVENT_KEY = "coupon_id";
            public const string NOTIFICATION_ID_EVENT_KEY = "notification_id";
            public const string PACKAGE_ID_EVENT_KEY = "package_id";
            public const string TORMETOR_STORE_KEY = "tormetor_id";
            public const string TAG_SAVED_EVENT_NAME = "tag_saved";
            public const string TAG_SAVED_ID_EVENT_KEY = "tag_saved_id";
            public const string TAG_SAVED_TYPE_EVENT_KEY = "tag_saved_type";
        }

        /// <summary>
        /// App Center payload names used here: the two SCREEN constants by TrackScreen, and the
        /// method, stack trace, message and exception keys by the TrackException overloads. The
        /// overload taking an Exception adds Method, Message and Exception to a copy of the
        /// caller's dictionary with Add, so those three strings are reserved there.
        /// </summary>
        private const string SCREEN_EVENT_NAME = "Screen";
        private const string SCREEN_NAME_EVENT_KEY = "Screen Name";
        private const string STACKTRACE_PROPERTY_KEY = "Stack Trace";
        private const string METHOD_EVENT_KEY = "Method";
        private const string MESSAGE_EVENT_KEY = "Message";
        private const string EXCEPTION_EVENT_KEY = "Exception";

        /// <summary>
        /// Public keys for web-error payloads. TrackWebException itself adds only BODY_EVENT_KEY;
        /// the other four are not read in this class.
        /// </summary>
        public const string BODY_EVENT_KEY = "Body";
        public const string REQUEST_URL_KEY = "RequestUrl";
        public const string ERROR_MESSAGE_KEY = "ErrorMessage";
        public const string STATUS_CODE_KEY = "StatusCode";
        public const string ERROR_TYPE_KEY = "ErrorType";

        /// <summary>
        /// Composite format for TrackUpdate's event name. {0} is Install or Update and {1} is the
        /// platform name, so a fresh install produces "Install " + platform + " App".
        /// </summary>
        private const string INSTALL_UPDATE_FORMAT_EVENT_NAME = "{0} {1} App";
        private const string INSTALL_EVENT_VALUE = "Install";
        private const string UPDATE_EVENT_VALUE = "Update";
        /// <summary>
        /// Property keys for TrackUpdate. The previous-version key is added only when the previous
        /// version's major number is not zero.
        /// </summary>
        private const string APP_VERSION_EVENT_KEY = "app_version";
        private const string PREVIOUS_APP_VERSION_EVENT_KEY = "previous_app_version";

        //Heartbeat events
        public const string HEARTBEAT_EVENT_NAME = "heartbeat";

        //Paypal connect events
        public const string PAYPAL_CONNECT_SUCCEED_EVENT_NAME = "paypal_account_connected_successfully";
        public const string PAYPAL_CONNECT_UNSUCCEED_EVENT_NAME = "paypal_account_connected_unsuccessfully";
        public const string PAYPAL_EMAIL_EVENT_KEY = "paypal_email";
        public const string PAYPAL_NAME_EVENT_KEY = "paypal_name";

        public const string APPS_FLYER_OPEN_ATTRIBUTION_EVENT_NAME = "apps_flyer_open_attribution";
        public const string APPS_FLYER_NON_ORGANIC_INSTALL_EVENT_NAME = "apps_flyer_non_organic_install";
        public const string APPS_FLYER_DATA_EVENT_KEY = "data";
        public const string APPS_FLYER_OPEN_ATTRIBUTION_FAILURE_EVENT_NAME = "apps_flyer_open_attribution_failure";
        public const string APPS_FLYER_CONVERSION_DATA_REQUEST_FAILURE_EVENT_NAME = "apps_flyer_conversion_data_request_failure";
        public const string APPS_FLYER_ERROR_EVENT_KEY = "error";
        /// <summary>
        /// SetupUserAfterLogin logs this event through LogEvent, adding the media source and
        /// campaign keys below. The other AppsFlyer names here are not read in this class.
        /// </summary>
        public const string APPS_FLYER_NON_ORGANIC_EVENT_NAME = "apps_flyer_non_organic_signup";
        public const string APPS_FLYER_ORGANIC_EVENT_NAME = "apps_flyer_organic_install";
        public const string APPS_FLYER_MEDIA_SOURCE_EVENT_KEY = "media_source";
        public const string APPS_FLYER_CAMPAIGN_EVENT_KEY = "campaign";

        //Inapp events
        public const string INAPP_BROWSER_SESSION_ID_KEY = "inapp_session_id";
        public const string INAPP_BROWSER_OPEN_EVENT_NAME = "inapp_open";
        public const string INAPP_GLOBE_CLICK_EVENT_NAME = "inapp_globe_click";
        public const string INAPP_NATIVE_BROWSER_OPEN_EVENT_NAME = "inapp_native_browser_open";
        public const string INAPP_REFRESH_PAGE_EVENT_NAME = "inapp_refresh_loading";
        public const string INAPP_WEBPAGE_BACKWARD_EVENT_NAME = "inapp_web_backward";
        public const string INAPP_WEBPAGE_FORWARD_EVENT_NAME = "inapp_web_forward";
        public const string INAPP_DEALS_CLICK_EVENT_NAME = "inapp_deals_click";
        
        public const string INAPP_SAVING_ERROR_EVENT_NAME = "inapp_saving_error";
        public const string INAPP_RETURN_TO_APP_EVENT_NAME = "inapp_return_to_application";
        
        
        public const string INAPP_SAVING_ERROR_MESSAGE_KEY = "inapp_saving_error_message";
        public const string INAPP_SAVING_ERROR_STACKTRACE_KEY = "inapp_saving_error_stacktrace";
        public const string INAPP_NATIVE_BROWSER_OPEN_EVENT_KEY = "inapp_open_url";
        public const string INAPP_SAVE_TAG_ERROR_DESCRIPTION_EVENT_KEY = "inapp_tag_saved_error_message";
        public const string INAPP_URL_EVENT_KEY = "url";
        public const string INAPP_OPENED_URL_EVENT_NAME = "open_url";

        //Password events
        public const string PASSWORD_SAVED_INTO_KEYCHAIN = "password_saved_into_keychain";
        public const string PASSWORD_RESTORED_FROM_KEYCHAIN = "password_restored_from_keychain";
        public const string PASSWORD_SHARED_CREDENTIALS_NOT_SUCCESSFUL = "password_shared_into_web_credential_not_successfull";

        public const string APPLICATION_ON_SLEEP_EVENT_NAME = "application_on_sleep";
        public const string APPLICATION_ON_RESUME_EVENT_NAME = "application_on_resume";
        public const string INAPP_EMPTY_URL_CANT_BE_OPENED_EVENT_NAME = "empty_url";

        //Error events names
        public const string PREVIOUS_ERROR_EXCEPTION_NAME = "Previous_Session_Error";

        /// <summary>
        /// One-shot flag read by SetupUserAfterLogin. When it is true at login it is cleared first,
        /// so the registration events go out for that login only. It is static, so every instance
        /// and thread shares it without locking.
        /// </summary>
        public static bool ShouldSendSignUpEvent;
        /// <summary>
        /// Attribution values read at sign-up. A null or empty media source skips the non-organic
        /// sign-up event. The campaign is sent as it is, even when null, because Dictionary accepts
        /// null values.
        /// </summary>
        public static string AppsFlyerMediaSource;
        public static string AppsFlyerCampaign;

        /// <summary>
        /// Each read resolves the service again; nothing is cached here, so the lifetime is
        /// whatever the container registration gives. Resolving an unregistered service makes
        /// Autofac throw at the point of use.
        /// </summary>
        IAppsFlyerAnalyticService AppsFlyerAnalyticService
        {
            get { return DependencyService.Container.Resolve<IAppsFlyerAnalyticService>(); }
        }

        IBrazeAnalyticService BrazeAnalyticService
        {
            get { return DependencyService.Container.Resolve<IBrazeAnalyticService>(); }
        }

        IFirebaseAnalyticService FirebaseAnalyticService
        {
            get { return DependencyService.Container.Resolve<IFirebaseAnalyticService>(); }
        }
        
        IAloomaAnalyticService AloomaAnalyticService
        {
            get { return DependencyService.Container.Resolve<IAloomaAnalyticService>(); }
        }

        IDeviceInfoService DeviceInfoService
        {
            get { return DependencyService.Container.Resolve<IDeviceInfoService>(); }
        }

        /// <summary>
        /// Resolves AnalyticsService from the container on every read. Whether callers share one
        /// object depends on how the type is registered. The static members do not need this
        /// accessor.
        /// </summary>
        public static AnalyticsService Instance
        {
            get { return DependencyService.Container.Resolve<AnalyticsService>(); }
        }

        /// <summary>
        /// Holds no state. Dependencies are resolved lazily through the properties above, so
        /// construction succeeds even before those services are registered.
        /// </summary>
        public AnalyticsService()
        {
        }

        /// <summary>
        /// Runs on the caller's thread, unlike LogEvent. The screen name is used three ways: as the
        /// Screen Name property of the App Center Screen event, as a Firebase screen and Firebase
        /// event name, and as the Alooma source page of a page_view event. Only Alooma receives the
        /// optional arguments.
        /// </summary>
        public void TrackScreen(string screenName, bool inApp = false, IDictionary<string, string> arguments = null)
        {
            Logger.LogInfo($"Track screen: {screenName}");

            // App Center gets only the screen name; the optional arguments are not included in
            // this event.
            var properties = new Dictionary<string, string>
            {
                [SCREEN_NAME_EVENT_KEY] = screenName
            };

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent(SCREEN_EVENT_NAME, properties);
            
            // Firebase gets both a screen record and a separate event named after the screen, with
            // no parameters.
            FirebaseAnalyticService.TrackScreen(screenName);
            FirebaseAnalyticService.LogEvent(screenName, null);

            // inApp selects the in-app source inside LogAloomaEvent. The arguments must not
            // contain the source or source_page keys, or that method throws here on the caller's
            // thread.
            LogAloomaEvent(Alooma.PAGE_VIEW_EVENT_NAME, screenName, inApp, arguments);
        }

        /// <summary>
        /// Fire-and-forget: the method returns before anything is sent and the Task is discarded,
        /// so failures in the background work never reach the caller. Only App Center and Firebase
        /// receive the event; Alooma is not called.
        /// </summary>
        public void LogEvent(string eventName, IDictionary<string, string> arguments = null)
        {
            // The arguments dictionary is read on the thread pool after LogEvent has returned, so
            // callers should not change or reuse it afterwards. SetupUserAfterLogin does not touch
            // its dictionary again after passing it here.
            Task.Run(() =>
            {
                // The local log line carries only the event name; the properties are not logged.
                Logger.LogEvent(eventName, null);

                // Null arguments send the event with no properties to both back ends. An empty
                // dictionary takes the copy path below and sends an empty dictionary instead.
                if (arguments == null)
                {
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, null);
                    FirebaseAnalyticService.LogEvent(eventName, null);
                    return;
                }

                // Both back ends receive this one copy rather than the caller's dictionary. Its
                // contents are whatever the caller's dictionary held when the task ran.
                var eventArguments = new Dictionary<string, string>(arguments);

                Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, eventArguments);
                FirebaseAnalyticService.LogEvent(eventName, eventArguments);
            });
        }

        /// <summary>
        /// Reports a message to App Center Crashes as a handled error, from a background task.
        /// CallerMemberName fills methodName with the calling member's name when it is omitted; for
        /// example, a call from LoadAsync records Method = LoadAsync. Passing a value overrides
        /// this. The message becomes a new Exception that is never thrown, so that exception's own
        /// StackTrace is null.
        /// </summary>
        public static void TrackException(string message, [CallerMemberName] string methodName = null)
        {
            Task.Run(() =>
            {
                Logger.LogError($"{methodName}: {message}");

                var properties = new Dictionary<string, string>
                {
                    [METHOD_EVENT_KEY] = methodName,
                    [STACKTRACE_PROPERTY_KEY] = Environment.StackTrace
                };

                Microsoft.AppCenter.Crashes.Crashes.TrackError(new Exception(message), properties);
            });
        }

        /// <summary>
        /// Background report of a caught exception. The optional dictionary is copied, then Method,
        /// Message and the Json.NET serialization of the exception are added with Add. If arg
        /// already holds any of those keys, Add throws inside the task and the report is lost
        /// without the caller seeing it. A null exception fails the same way at exception.Message.
        /// </summary>
        public static void TrackException(Exception exception, [CallerMemberName] string methodName = null, Dictionary<string, string> arg = null)
        {
            Task.Run(() =>
            {
                Logger.LogError($"{methodName}: {exception.Message}");

                var properties = arg == null ? new Dictionary<string, string>() : new Dictionary<string, string>(arg);
                properties.Add(METHOD_EVENT_KEY, methodName);
                properties.Add(MESSAGE_EVENT_KEY, exception.Message);
                // The whole exception is stored as JSON text next to the plain message.
                properties.Add(EXCEPTION_EVENT_KEY, JsonConvert.SerializeObject(exception));

                // The same properties are serialized again and attached as a text file named
                // properties.txt, so the report carries them both as event properties and as an
                // attachment.
                var attachments = new[]
                {
                    Microsoft.AppCenter.Crashes.ErrorAttachmentLog.AttachmentWithText(JsonConvert.SerializeObject(properties), "properties.txt")
                };

                // Unlike the string overload, this reports the real exception object, with the
                // stack trace it gained when it was thrown.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception, properties, attachments);
            });
        }

        /// <summary>
        /// Synchronous path for failed web requests. The message becomes a new, unthrown Exception,
        /// and the response body is stored under Body in a copy of arg. If arg already has a Body
        /// key, Add throws on the caller's thread. The properties are also attached as
        /// properties.txt, as in TrackException.
        /// </summary>
        public static void TrackWebException(string message, string body, Dictionary<string, string> arg = null)
        {
            // Only the message is written to the local log; the body goes to App Center alone.
            Logger.LogError($"message: {message}");

            var properties = arg == null ? new Dictionary<string, string>() : new Dictionary<string, string>(arg);
            properties.Add(BODY_EVENT_KEY, body);

            var attachments = new[]
            {
                Microsoft.AppCenter.Crashes.ErrorAttachmentLog.AttachmentWithText(JsonConvert.SerializeObject(properties), "properties.txt")
            };

            Microsoft.AppCenter.Crashes.Crashes.TrackError(new Exception(message), properties, attachments);
        }

        /// <summary>
        /// Smallest error path. It logs the text and reports it as a new Exception, passing the
        /// caller's payload straight to App Center with no copy and no attachment, on the caller's
        /// thread.
        /// </summary>
        public static void TrackError(string error, Dictionary<string, string> payload)
        {
            Logger.LogError(error);
            Microsoft.AppCenter.Crashes.Crashes.TrackError(new Exception(error), payload);
        }

        /// <summary>
        /// Identity goes to App Center, Firebase and Alooma through SetupUser, the full profile to
        /// Braze and the id to AppsFlyer, in that order. When the static sign-up flag is set, the
        /// method also sends the registration events once.
        /// </summary>
        public void SetupUserAfterLogin(int id, string email, string firstName, string lastName, Gender gender, DateTime? birthdate, string countryCode, bool isGuest)
        {
            // SetupUser runs first, so App Center, Firebase and Alooma have the identity before
            // any sign-up event below is logged.
            SetupUser(id, email);
            BrazeAnalyticService.SetupUser(id, email, firstName, lastName, gender, birthdate, countryCode);

            AppsFlyerAnalyticService.SetupUser(id);

            // Example: after the flag has been set, a guest login with media source "x" and
            // campaign "y" sends the complete-registration event with is_guest=true and
            // social_network, then the non-organic sign-up event with those two keys plus
            // media_source and campaign. A second login sends neither, because the flag is now
            // false.
            if (ShouldSendSignUpEvent)
            {
                // The flag is cleared before the events are built, so even if a step below throws,
                // it stays false and the events are not retried on the next login.
                ShouldSendSignUpEvent = false;
                var sharedPreferences = DependencyService.Container.Resolve<ISharedPreferences>();

                // bool.ToString gives True or False, lowered to true or false. The social auth
                // type's ToString text is lowered the same way.
                var quickRegParams = new Dictionary<string, string>
                {
                    { "is_guest", isGuest.ToString().ToLower() },
                    { "social_network", sharedPreferences.SocialAuthType.ToString().ToLower() }
                };

                // AppsFlyer receives this dictionary before the media source and campaign keys are
                // added to the same object below.
                AppsFlyerAnalyticService.LogCompleteRegistrationEvent(quickRegParams);

                // With a null or empty media source, only the complete-registration event is sent.
                if (!string.IsNullOrEmpty(AppsFlyerMediaSource))
                {
                    quickRegParams.Add(APPS_FLYER_MEDIA_SOURCE_EVENT_KEY, AppsFlyerMediaSource);
                    quickRegParams.Add(APPS_FLYER_CAMPAIGN_EVENT_KEY, AppsFlyerCampaign);

                    // This goes through LogEvent, so the event reaches App Center and Firebase in
                    // the background, not AppsFlyer.
                    LogEvent(APPS_FLYER_NON_ORGANIC_EVENT_NAME, quickRegParams);
                }
            }
        }

        /// <summary>
        /// The email serves as the user id for App Center and Firebase and is set only when it is
        /// non-empty. Alooma always receives both the numeric id and the email, even when the email
        /// is null or empty. For example, SetupUser(42, "") updates Alooma only and leaves any
        /// earlier App Center user id in place.
        /// </summary>
        public void SetupUser(int id, string email)
        {
            if (!string.IsNullOrEmpty(email))
            {
                Microsoft.AppCenter.AppCenter.SetUserId(email);
                FirebaseAnalyticService.SetupUser(email);
            }
            
            AloomaAnalyticService.SetupUser(id, email);
        }

        /// <summary>
        /// Passes the push token to AppsFlyer and then Braze; no other back end receives it here.
        /// </summary>
        public void SetupDeviceToken(string token)
        {
            AppsFlyerAnalyticService.SetupDeviceToken(token);
            BrazeAnalyticService.SetupDeviceToken(token);
        }

        /// <summary>
        /// Only the Alooma user is cleared here. The event logged first is a normal background
        /// LogEvent with no properties.
        /// </summary>
        public void ClearUser()
        {
            // This event is queued before the Alooma user is cleared, but it goes only to App
            // Center and Firebase, so the order does not affect Alooma.
            LogEvent("Clear user data");
            AloomaAnalyticService.ClearUser();
        }

        /// <summary>
        /// Sends one Install or Update event through LogEvent. previousVersion must not be null,
        /// because its Major is read at once. Example: previous 1.2.0 and current 1.3.0 give
        /// "Update " + platform + " App" with app_version 1.3.0 and previous_app_version 1.2.0.
        /// Previous 0.0 with no logged-in user gives an Install event with app_version only.
        /// </summary>
        public async Task TrackUpdate(Version previousVersion, Version currentVersion)
        {
            // Any major number of 0 counts as no previous version, so a stored 0.9 is treated the
            // same as no record.
            var isPreviousVersionEmpty = previousVersion.Major == 0;
            // Install requires both an empty previous version and no logged-in user. The &&
            // short-circuits, so the authorization service is resolved and awaited only when the
            // previous version is empty. With a previous version present the event is always
            // reported as an Update.
            var isInstalled = isPreviousVersionEmpty && !await DependencyService.Container.Resolve<IAuthorizationService>().CheckIsUserLoggedInAsync();

            // The platform name becomes part of the event name, so each platform gets its own
            // Install and Update event names.
            var platform = DependencyService.Container.Resolve<IDeviceInfoService>().GetPlatformName();
            var eventName = string.Format(INSTALL_UPDATE_FORMAT_EVENT_NAME, isInstalled ? INSTALL_EVENT_VALUE : UPDATE_EVENT_VALUE, platform);
            var properties = new Dictionary<string, string>
            {
                [APP_VERSION_EVENT_KEY] = currentVersion.ToString()
            };

            // previous_app_version is sent only when the major number is non-zero. An Update
            // reported only because a user is already logged in, with an empty previous version,
            // carries app_version alone.
            if (!isPreviousVersionEmpty)
            {
                properties.Add(PREVIOUS_APP_VERSION_EVENT_KEY, previousVersion.ToString());
            }

            // The event is queued in the background; the returned Task completes once the login
            // check has finished, not when the event has been sent.
            LogEvent(eventName, properties);
        }

        /// <summary>
        /// Builds the Alooma payload on the caller's thread from a copy of the caller's arguments
        /// plus source and source_page, then logs and sends it; the caller's dictionary is not
        /// changed. Example: LogAloomaEvent("click", "profile", false, {element_name: save}) from
        /// the share extension sends ShareExtension's description as source, profile as source_page
        /// and save as element_name, and the log line ends with ", elementName: save".
        /// </summary>
        public void LogAloomaEvent(string eventName, string sourcePage, bool inApp = false, IDictionary<string, string> arguments = null)
        {
            // inApp takes precedence: IsExtension is called only when inApp is false, and
            // Application is used when neither applies.
            var platformType = inApp ? PlatformType.InAppApplication : DeviceInfoService.IsExtension() ? PlatformType.ShareExtension : PlatformType.Application;

            // Null arguments become an empty dictionary, so the payload then holds just the two
            // source keys.
            var enrichedProps = new Dictionary<string, string>(arguments ?? new Dictionary<string, string>());
            // Add throws ArgumentException if the caller already supplied source or source_page.
            // TrackScreen passes its arguments through here, so the same rule applies to it.
            enrichedProps.Add(Alooma.SOURCE_EVENT_KEY, platformType.GetDescription());
            enrichedProps.Add(Alooma.SOURCE_PAGE_EVENT_KEY, sourcePage);

            // The element name only adds a suffix to the log message; when the key is missing the
            // suffix is left off.
            var hasElementName = enrichedProps.TryGetValue(Alooma.ELEMENT_NAME_EVENT_KEY, out var elementName);

            Logger.LogEvent($"Alooma - eventName: {eventName}, sourcePage: {sourcePage}" + (hasElementName ? $", elementName: {elementName}" : string.Empty), enrichedProps);
            // Alooma receives the enriched copy on the caller's thread, so exceptions from this
            // call reach the caller, unlike in LogEvent.
            AloomaAnalyticService.LogEvent(eventName, enrichedProps);
        }
    }
}
