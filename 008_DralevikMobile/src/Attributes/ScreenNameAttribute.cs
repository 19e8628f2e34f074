/*
 * Attribute holding one string name, set once through the constructor and readable afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Dralevik.Mobile.Attributes
{
    [ExcludeFromCodeCoverage]
    public class ScreenNameAttribute : Attribute
    {
        public string Name { get; }

        public ScreenNameAttribute(string value)
        {
            Name = value;
        }
    }
}
