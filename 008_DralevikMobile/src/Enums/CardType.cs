namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Card networks. The member names match Stripe's card brand strings ("visa", "mastercard",
    /// "amex" ...) without regard to case, so a brand parses straight into a member; Default
    /// stands for an unknown network.
    /// </summary>
    public enum CardType
    {
        Default,
        Visa,
        MasterCard,
        Amex,
        Discover,
        Diners,
        Jcb,
        UnionPay,
    }
}
