/*
 * Transaction kinds whose Descriptions use a "Plus::" prefix; None (0) has no Description.
 */
using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    public enum TransactionType
    {
        None = 0,
        
        [Description("Plus::Cashback")]
        Cashback = 1,
        
        [Description("Plus::Bonus")]
        Bonus = 2,
        
        [Description("Plus::KarmaCash")]
        KarmaCash = 3
    }
}
