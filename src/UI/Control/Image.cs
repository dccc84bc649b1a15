/*
 * Lets markup choose an image by ResourceManager.Image value. Setting ImageType replaces Source
 * with whatever GetImage returns.
 */
using System.Windows.Controls;
using static ZennoTo.UI.ResourceManager;

namespace ZennoTo.UI.Control
{
    public class Image : System.Windows.Controls.Image
    {
        /// <summary>
        /// Write-only.
        /// </summary>
        public ResourceManager.Image ImageType {
            set
            {
                Source = GetImage(value);
            }
        }
    }
}
