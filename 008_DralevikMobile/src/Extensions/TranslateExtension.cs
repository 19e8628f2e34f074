/*
 * XAML markup extension that looks up Text as a localization key, optionally upper- or lower-cases
 * the result according to TextCase, and then inserts it into StringFormat.
 */
using Dralevik.Mobile.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Extensions
{
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }
        public TextCase TextCase { get; set; }
        public string StringFormat { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var result = string.Empty;

            if (Text != null)
            {
                result = LocalizationHelper.GetString(Text);
            }

            // Casing is applied before formatting, so StringFormat's own text keeps its case;
            // ToUpper and ToLower follow the current culture.
            if (!string.IsNullOrEmpty(result))
            {
                switch (TextCase)
                {
                    case TextCase.Upper:
                        result = result.ToUpper();
                        break;
                    case TextCase.Lower:
                        result = result.ToLower();
                        break;
                }
            }

            // This runs even when Text is null or the lookup yields nothing, so "{0}:" still
            // produces ":".
            if (!string.IsNullOrEmpty(StringFormat))
            {
                result = string.Format(StringFormat, result);
            }

            return result;
        }
    }
}
