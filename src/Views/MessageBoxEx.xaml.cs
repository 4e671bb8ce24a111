using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace DralaRia.Views
{
    /// <summary>
    /// The message box of the view models: a text, an icon or picture, and a set of buttons.
    /// Result holds what the caller preset until a button is pressed.
    /// </summary>
    public partial class MessageBoxEx : Window
    {
        public MessageBoxEx()
        {
            InitializeComponent();

            // With no active window, the box stays unowned.
            var ownerActiveWindow = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);
            if (ownerActiveWindow != null)
                Owner = ownerActiveWindow;
        }

        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message
        {
            get { return MessageText.Text; }
            set { MessageText.Text = value; }
        }

        /// <summary>
        /// The text block the box shows, for callers that add Inlines to it.
        /// </summary>
        public TextBlock TextBlock
        {
            get { return MessageText; }
        }

        /// <summary>
        /// A stream of an icon or picture to show.
        /// </summary>
        public Stream ImageSource
        {
            set { IconImage.Source = BitmapFrame.Create(value, BitmapCreateOptions.None, BitmapCacheOption.OnLoad); }
        }

        /// <summary>
        /// A standard icon to show.
        /// </summary>
        public MessageBoxImage Image
        {
            set
            {
                Icon icon;
                switch (value)
                {
                    case MessageBoxImage.Error:
                        icon = SystemIcons.Error;
                        break;
                    case MessageBoxImage.Warning:
                        icon = SystemIcons.Warning;
                        break;
                    case MessageBoxImage.Information:
                        icon = SystemIcons.Information;
                        break;
                    case MessageBoxImage.Question:
                        icon = SystemIcons.Question;
                        break;
                    default:
                        IconImage.Source = null;
                        return;
                }
                IconImage.Source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
        }

        /// <summary>
        /// The buttons to show; null shows none.
        /// </summary>
        public MessageBoxButton? Button
        {
            set
            {
                ButtonPanel.Children.Clear();
                switch (value)
                {
                    case MessageBoxButton.OK:
                        AddButton("OK", MessageBoxResult.OK);
                        break;
                    case MessageBoxButton.OKCancel:
                        AddButton("OK", MessageBoxResult.OK);
                        AddButton("Cancel", MessageBoxResult.Cancel);
                        break;
                    case MessageBoxButton.YesNo:
                        AddButton("Yes", MessageBoxResult.Yes);
                        AddButton("No", MessageBoxResult.No);
                        break;
                    case MessageBoxButton.YesNoCancel:
                        AddButton("Yes", MessageBoxResult.Yes);
                        AddButton("No", MessageBoxResult.No);
                        AddButton("Cancel", MessageBoxResult.Cancel);
                        break;
                }
            }
        }

        /// <summary>
        /// 押されたボタン
        /// </summary>
        public MessageBoxResult Result { get; set; }

        private void AddButton(string text, MessageBoxResult result)
        {
            var button = new System.Windows.Controls.Button { Content = text, MinWidth = 75, Margin = new Thickness(6, 12, 0, 0) };
            button.Click += (sender, e) =>
            {
                Result = result;
                Close();
            };
            ButtonPanel.Children.Add(button);
        }
    }
}
