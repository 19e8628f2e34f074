/*
 * Transaction states with Description strings; Completed maps to "confirmed" and NotQualified to
 * "invalid", not to their member names.
 */
using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    public enum TransactionStatus
    {
        [Description("pending")]
        Pending = 0,
        
        [Description("confirmed")]
        Completed = 1,
        
        [Description("cancelled")]
        Cancelled = 2,
        
        [Description("invalid")]
        NotQualified = 3
    }
}
