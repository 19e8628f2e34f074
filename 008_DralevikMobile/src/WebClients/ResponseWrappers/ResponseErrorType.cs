namespace Dralevik.Mobile.WebClients.ResponseWrappers
{
    /// <summary>
    /// Error kinds for responses; None means no error.
    /// </summary>
    public enum ResponseErrorType
    {
        None,

        HttpClientError,

        General,

        ConnectFailure,

        ParsingServerException,

        TimeoutException,

        MaintenanceException,

        /// <summary>
        /// Card, Stripe, phone number and TormeTor values cover payment and checkout failures.
        /// </summary>
        CardException,

        StripeTechnicalError,

        InvalidPhoneNumber,

        TormeTorStoreError
    }
}
