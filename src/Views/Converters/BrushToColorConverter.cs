using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace DralaRia.Views.Converters
{
    /// <summary>
    /// Converter that converts from brush to color
    /// </summary>
    public class BrushToColorConverter : IValueConverter
    {

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                // Null passes through as null, unlike a non-solid brush such as a gradient, which
                // falls through to Transparent below.
                return null;
            }

            // Only a solid brush has a single colour to extract.
            if (value is SolidColorBrush)
            {
                return((SolidColorBrush)value).Color;
            }

            // Transparent when not set
            return Colors.Transparent;
        }

        /// <summary>
        /// Convert back
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null ;
            }

            if (value is Color)
            {
                // A new brush is made on each call, so ConvertBack never hands back the brush
                // instance that Convert was given.
                return new SolidColorBrush((Color)value);
            }

            // Transparent when not set
            return Brushes.Transparent;
        }
    }
}
