/*
 * Declares a single settable boolean property, IsValid.
 */
namespace Dralevik.Mobile.Validations
{
    public interface IValidity
    {
        bool IsValid { get; set; }
    }
}
