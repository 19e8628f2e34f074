using System.ComponentModel;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Gender values, each tagged with a Description string. NotDefined is the default value 0 and
    /// carries "NA".
    /// </summary>
    public enum Gender
    {
        [Description("NA")]
        NotDefined,

        [Description("Male")]
        Male,

        [Description("Female")]
        Female
    }
}
