using System;

namespace Lorvalor.Platform.Common.Attributes
{
    /// <summary>
    /// Value converters (<c>IValueConverter</c> types) a settings value passes through, in the
    /// given order, before it is set to the contract property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValueConverterAttribute : Attribute
    {
        public ValueConverterAttribute(params Type[] converterTypes)
        {
            ConverterTypes = converterTypes;
        }

        public Type[] ConverterTypes { get; }
    }
}
