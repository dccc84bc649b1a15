/*
 * Dark button variant that shows its caption in upper case while keeping the original text, and
 * passes font size and enabled state straight to the inner button from its markup.
 */
using System.Windows.Controls;

namespace ZennoTo.UI.VariantControl.ButtonDark
{
    /// <summary>
    /// Interaction logic for ButtonDarkJalnoTia.xaml
    /// </summary>
    public partial class ButtonDarkJalnoTia : UserControl, IButtonDark
    {
        /// <summary>
        /// Holds the caption as it was set, so Text returns "Close" while the button shows "CLOSE".
        /// </summary>
        string text;

        public ButtonDarkJalnoTia()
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
