using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Interfaces;

namespace Lorvalor.Platform.Configuration.Types.Settings
{
    /// <summary>
    /// Named parameters of a medium or a module, read into a settings contract by
    /// <see cref="EmitContract{T}"/>.
    /// </summary>
    public class SettingsParameters : List<KeyValuePair<string, object>>
    {
        public SettingsParameters()
        {
        }

        public SettingsParameters(IEnumerable<KeyValuePair<string, object>> parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// Creates a contract with its defaults and sets each property whose name, or any of its
        /// <see cref="ContractNameAttribute"/> names, is a parameter; a later parameter wins. The
        /// value goes through the property's <see cref="ValueConverterAttribute"/> converters in
        /// order and is then parsed to the property's type. A value that cannot be used is logged
        /// and the default stays.
        /// </summary>
        public T EmitContract<T>(INiceLogger logger) where T : new()
        {
            var contract = new T();
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
            {
                var names = new[] { property.Name }
                    .Concat(property.GetCustomAttributes<ContractNameAttribute>().Select(a => a.Name))
                    .ToArray();
                var found = this.Where(kvp => names.Contains(kvp.Key, StringComparer.OrdinalIgnoreCase)).ToArray();
                if (found.Length == 0)
                {
                    continue;
                }

                var value = found.Last().Value;
                try
                {
                    var converters = property.GetCustomAttribute<ValueConverterAttribute>();
                    if (converters != null)
                    {
                        value = ApplyConverters(converters.ConverterTypes, value, property.PropertyType);
                    }
                    property.SetValue(contract, ToType(value, property.PropertyType));
                }
                catch (Exception ex)
                {
                    logger?.Warning(this, $"Parametr '{found.Last().Key}' s hodnotou '{found.Last().Value}' nelze pouzit: {ex.Message}");
                }
            }
            return contract;
        }

        /// <summary>
        /// Passes the value through each converter in turn; a list goes through them item by item.
        /// </summary>
        private static object ApplyConverters(Type[] converterTypes, object value, Type targetType)
        {
            var converters = converterTypes.Select(t => (IValueConverter)Activator.CreateInstance(t)).ToArray();
            if (targetType.IsArray && value is IEnumerable items && !(value is string))
            {
                var elementType = targetType.GetElementType();
                var converted = items.Cast<object>()
                    .Select(item => ToType(converters.Aggregate(item, (v, c) => c.Convert(v, elementType, null, CultureInfo.InvariantCulture)), elementType))
                    .ToArray();
                var array = Array.CreateInstance(elementType, converted.Length);
                Array.Copy(converted, array, converted.Length);
                return array;
            }
            return converters.Aggregate(value, (v, c) => c.Convert(v, targetType, null, CultureInfo.InvariantCulture));
        }

        private static object ToType(object value, Type type)
        {
            if (value == null)
            {
                throw new FormatException("Hodnota chybi.");
            }

            var targetType = Nullable.GetUnderlyingType(type) ?? type;
            if (targetType.IsInstanceOfType(value))
            {
                return value;
            }
            if (targetType.IsEnum)
            {
                return Enum.Parse(targetType, value.ToString().Trim(), true);
            }
            if (targetType.IsArray && targetType.GetElementType().IsInstanceOfType(value))
            {
                var array = Array.CreateInstance(targetType.GetElementType(), 1);
                array.SetValue(value, 0);
                return array;
            }
            return Convert.ChangeType(value.ToString().Trim(), targetType, CultureInfo.InvariantCulture);
        }
    }
}
