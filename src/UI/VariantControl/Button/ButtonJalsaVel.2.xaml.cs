using System.Windows.Controls;

namespace ZennoTo.UI.VariantControl.Button
{
    /// <summary>
    /// Interaction logic for ButtonJalsaVel.xaml
    /// </summary>
    public partial class ButtonJalsaVel : UserControl, IButton
    {
        /// <summary>
        /// Holds the caller's text unchanged; the button shows the same text as given.
        /// </summary>
        string text;

        public ButtonJalsaVel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the text and puts it straight onto the inner button without changing its case.
        /// </summary>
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

        /// <summary>
        /// Reads and writes the inner button's font size, so this control's own FontSize has no
        /// effect on the button.
        /// </summary>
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
        /// Enables only the inner button; the UserControl itself keeps its own IsEnabled value.
        /// </summary>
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
