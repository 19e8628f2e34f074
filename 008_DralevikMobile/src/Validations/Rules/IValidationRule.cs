/*
 * Declares a generic rule with a settable message and a boolean Check of a T value.
 */
namespace Dralevik.Mobile.Validations.Rules
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
