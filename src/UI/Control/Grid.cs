using System.Windows.Controls;
using static ZennoTo.UI.ResourceManager;

namespace ZennoTo.UI.Control
{
    /// <summary>
    /// A grid whose background can be set from an app colour key in XAML.
    /// </summary>
    public class Grid : System.Windows.Controls.Grid
    {
        /// <summary>
        /// Write-only. The resource for the key must be a SolidColorBrush, or GetColor's cast throws.
        /// </summary>
        public ResourceManager.AppColor Color {
            set
            {
                Background = GetColor(value);
            }
        }
    }
}
