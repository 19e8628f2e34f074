namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Whether a login flow signs an existing user in or signs up a new one.
    /// </summary>
    public enum LoginType
    {
        SignIn,
        SignUp
    }
}
