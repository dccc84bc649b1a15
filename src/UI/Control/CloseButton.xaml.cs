using System.Windows.Controls;

namespace ZennoTo.UI.Control
{
    /// <summary>
    /// Interaction logic for CloseButton.xaml
    /// </summary>
    public partial class CloseButton : UserControl
    {
        /// <summary>
        /// Has no logic of its own; its look comes entirely from the XAML.
        /// </summary>
        public CloseButton()
        {
            InitializeComponent();
        }
    }
}
