/*
 * Dark button variant that shows its caption exactly as given and passes font size and enabled
 * state to the inner button defined in its markup.
 */
using System.Windows.Controls;

namespace ZennoTo.UI.VariantControl.ButtonDark
{
    /// <summary>
    /// Interaction logic for ButtonDarkJalsaVel.xaml
    /// </summary>
    public partial class ButtonDarkJalsaVel : UserControl, IButtonDark
    {
        /// <summary>
        /// Holds the caption so the getter can return it without reading it back from the button's
        /// Content.
        /// </summary>
        string text;

        public ButtonDarkJalsaVel()
        {
            InitializeComponent();
        }

        public string Text
        {
            set
            {
                text = value;

                button.Content = text;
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

        /// <summary>
        /// Unlike the JalnoTia variants, the setter disables this control as well as the inner
        /// button. The getter still reads only the inner button.
        /// </summary>
        public bool IsEnabled
        {
            set
            {
                button.IsEnabled = value;
                base.IsEnabled = value;
            }

            get
            {
                return button.IsEnabled;
            }
        }
    }
}
