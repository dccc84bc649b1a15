using System.Windows.Controls;
using System.Windows.Media;
using static ZennoTo.UI.ResourceManager;

namespace ZennoTo.UI.Control
{
    /// <summary>
    /// A grid whose background can be set from an app colour key in XAML.
    /// </summary>
    public class Grid : System.Windows.Controls.Grid
    {
        /// <summary>
        /// Write-only. The resource returned for the key must be a Brush, or the cast throws.
        /// </summary>
        public ResourceManager.AppColor Color {
            set
            {
                Background = (Brush)GetColor(value);
            }
        }
    }
}
