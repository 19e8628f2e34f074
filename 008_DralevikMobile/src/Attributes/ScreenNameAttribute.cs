using System;
using System.Diagnostics.CodeAnalysis;

namespace Dralevik.Mobile.Attributes
{
    [ExcludeFromCodeCoverage]
    public class ScreenNameAttribute : Attribute
    {
        public string Value { get; }

        public ScreenNameAttribute(string value)
        {
            Value = value;
        }
    }
}
