using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace DralaRia.Views.Converters
{
    /// <summary>
    /// Generic converter
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BooleanConverterT<T> : IValueConverter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trueValue"></param>
        /// <param name="falseValue"></param>
        public BooleanConverterT(T trueValue, T falseValue)
        {
            True = trueValue;
            False = falseValue;
        }

        /// <summary>
        /// True
        /// </summary>
        public T True { get; set; }

        /// <summary>
        /// False
        /// </summary>
        public T False { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public virtual object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything but a boxed true, including null, false or a non-bool, maps to False.
            return (value is bool && ((bool)value)) ? True : False;
        }

        /// <summary>
        /// Convertback
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public virtual object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // This returns true only for a T equal to True under EqualityComparer<T>.Default;
            // null, a wrong type or any other value gives false. For string the match is
            // case-sensitive, so "white" does not map back to true.
            return (value is T && EqualityComparer<T>.Default.Equals((T)value, True));
        }
    }
}
