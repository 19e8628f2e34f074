using System.Runtime.Serialization;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// The placement of an advertisement; GetMemberValue gives the type string the API takes.
    /// </summary>
    public enum AdvertisementType
    {
        [EnumMember(Value = "dashboard")]
        Dashboard,

        [EnumMember(Value = "popup")]
        Popup,
    }
}
