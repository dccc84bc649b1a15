using System.Windows.Controls;
using System.Windows.Media;
using static ZennoTo.UI.ResourceManager;

namespace ZennoTo.UI.Control
{
    /// <summary>
    /// An image whose source can be set from an app image key in XAML.
    /// </summary>
    public class Image : System.Windows.Controls.Image
    {
        /// <summary>
        /// Write-only. The resource returned for the key must be an ImageSource, or the cast
        /// throws.
        /// </summary>
        public ResourceManager.Image ImageType {
            set
            {
                Source = (ImageSource)GetImage(value);
            }
        }
    }
}
