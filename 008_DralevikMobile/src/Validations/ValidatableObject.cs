/*
 * Wraps a bindable value together with a list of rules. Validate runs each rule against Value,
 * stores the failing messages in Errors, sets IsValid and copies the first message to Error. Clear
 * resets all of these without running any rule.
 */
using System.Collections.Generic;
using System.Linq;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.Validations.Rules;

namespace Dralevik.Mobile.Validations
{
    public class ValidatableObject<T> : ExtendedBindableObject, IValidity
    {
        private string _error;
        private List<string> _errors;
        private bool _isValid;
        private T _value;

        public ValidatableObject()
        {
            // Starts valid, so no error shows before the first Validate call.
            _isValid = true;
            Errors = new List<string>();
            Validations = new List<IValidationRule<T>>();
        }

        public List<IValidationRule<T>> Validations { get; }

        public List<string> Errors
        {
            get => _errors;
            set => SetField(ref _errors, value);
        }

        public T Value
        {
            get => _value;
            set => SetField(ref _value, value);
        }

        public string Error
        {
            get => _error;
            set => SetField(ref _error, value);
        }

        public bool IsValid
        {
            get => _isValid;
            set => SetField(ref _isValid, value);
        }

        public bool Validate()
        {
            Errors.Clear();
            // This query is lazy. ToList below runs each Check once, in list order, so Errors
            // keeps the rule order.
            var errors = Validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage);
            Errors = errors.ToList();
            IsValid = !Errors.Any();
            // Only the first failing rule's message is shown. An empty string means no error.
            Error = Errors.Any() ? Errors[0] : string.Empty;

            return IsValid;
        }

        public void Clear()
        {
            IsValid = true;
            // Value returns to default(T), which is null for string values.
            Value = default(T);
            Errors.Clear();
            Error = string.Empty;
        }
    }
}
