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

        TormeTorStoreError,

        UnAuthorizedException,

        /// <summary>
        /// Names the share extension's strategy uses for the same kinds: a failed connection and
        /// a timed-out request.
        /// </summary>
        WebException = ConnectFailure,

        HttpClientTimeout = TimeoutException
    }
}
