/*
 * Derives a Button that carries four image slots, for the normal, hover, disabled and pressed
 * looks, as WPF dependency properties so that styles, templates and bindings can set and read
 * them. The class only stores these images and never chooses between them itself; whatever shows
 * one image or another has to read these properties. Each property is registered without metadata,
 * so an unset image reads back as null and no change callback runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CustomControls
{
    /// <summary>
    /// Custom button control
    /// </summary>
    public class ImageButton : Button
    {
        /// <summary>
        /// Image displayed normally
        /// </summary>
        public ImageSource ImageSource
        {
            // Reads the property through the dependency system, so a value from a binding, style
            // or local assignment comes back the same way.
            get
            {
                return (ImageSource)GetValue(ImageSourceProperty);
            }
            set
            {
                // WPF bindings and XAML set the registered property directly and skip this
                // wrapper, so logic added here would not run for them.
                SetValue(ImageSourceProperty, value);
            }
        }

        /// <summary>
        /// Hover
        /// </summary>
        public ImageSource HoverImage
        {
            get
            {
                // Returns null until HoverImage is set, because the registration gives no default
                // value.
                return (ImageSource)GetValue(HoverImageProperty);
            }
            set
            {
                // Stores the value only; nothing here redraws or checks the image.
                SetValue(HoverImageProperty, value);
            }
        }

        /// <summary>
        /// disable
        /// </summary>
        public ImageSource DisableImage
        {
            get
            {
                // Returns null until DisableImage is set, because the registration gives no
                // default value.
                return (ImageSource)GetValue(DisableImageProperty);
            }
            set
            {
                SetValue(DisableImageProperty, value);
            }
        }

        /// <summary>
        /// Press
        /// </summary>
        public ImageSource PressImage
        {
            get
            {
                // Returns null until PressImage is set, because the registration gives no default
                // value.
                return (ImageSource)GetValue(PressImageProperty);
            }
            set
            {
                SetValue(PressImageProperty, value);
            }
        }

        /// <summary>
        /// ImageSource
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ImageButton));

        /// <summary>
        /// HoverImage
        /// </summary>
        public static readonly DependencyProperty HoverImageProperty =
            DependencyProperty.Register("HoverImage", typeof(ImageSource), typeof(ImageButton));

        /// <summary>
        /// DisableImage
        /// </summary>
        public static readonly DependencyProperty DisableImageProperty =
            DependencyProperty.Register("DisableImage", typeof(ImageSource), typeof(ImageButton));

        /// <summary>
        /// PressImage
        /// </summary>
        public static readonly DependencyProperty PressImageProperty =
            DependencyProperty.Register("PressImage", typeof(ImageSource), typeof(ImageButton));
    }
}
