using System;
using System.Windows;

namespace DralaRia.Views.Converters
{
    /// <summary>
    /// Converter that converts to color according to the Boolean value
    /// </summary>
    public sealed class BooleanColorConverter : BooleanConverterT<string>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BooleanColorConverter()
            : base("White", "#F3F3F4")
        {
        }
    }

    /// <summary>
    /// Converter for converting to text colors according to the Boolean value.
    /// </summary>
    public sealed class BooleanToTextColorConverter : BooleanConverterT<System.Windows.Media.SolidColorBrush>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BooleanToTextColorConverter()
            : base(System.Windows.Media.Brushes.Gray, System.Windows.Media.Brushes.Black)
        {
        }
    }

    /// <summary>
    /// Boolean value to convert reverse
    /// </summary>
    public sealed class BooleanReverseConverter : BooleanConverterT<bool>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BooleanReverseConverter()
            : base(false, true)
        { 
        }
    }
}
