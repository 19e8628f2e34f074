/*
 * Bindable model of one tag property and its options. IsValid and Options are set through the base
 * class's SetField, while PropertyName is an auto-property that bypasses it.
 */
using Dralevik.Mobile.ViewModels.Base;
using System.Collections.Generic;

namespace Dralevik.Mobile.Helpers
{
    public class TagPropertyModel : ExtendedBindableObject
    {
        private bool _isValid;
        private List<TagPropertyOptionModel> _options;

        public string PropertyName { get; set; }

        public bool IsValid
        {
            get => _isValid;
            set => SetField(ref _isValid, value);
        }

        public List<TagPropertyOptionModel> Options
        {
            get => _options;
            set => SetField(ref _options, value);
        }
    }
}
