/*
 * Button variant that shows its caption in upper case while keeping the text as given, and passes
 * font size and enabled state straight to the inner button from its markup.
 */
using System.Windows.Controls;

namespace ZennoTo.UI.VariantControl.Button
{
    /// <summary>
    /// Interaction logic for ButtonJalnoTia.xaml
    /// </summary>
    public partial class ButtonJalnoTia : UserControl, IButton
    {
        /// <summary>
        /// Holds the caption as it was set, so Text returns "Launch" even though the button shows
        /// "LAUNCH".
        /// </summary>
        string text;

        public ButtonJalnoTia()
        {
            InitializeComponent();
        }

        public string Text
        {
            set
            {
                text = value;

                // The value must not be null, because ToUpper is called on it.
                button.Content = text.ToUpper();
            }

            get
            {
                return text;
            }
        }

        public double CustomFontSize
        {
            set
            {
                button.FontSize = value;
            }

            get
            {
                return button.FontSize;
            }
        }

        public bool IsEnabled
        {
            set
            {
                button.IsEnabled = value;
            }

            get
            {
                return button.IsEnabled;
            }
        }
    }
}
