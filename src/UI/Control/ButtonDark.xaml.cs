/*
 * Wraps one of two dark button variants, chosen from App.Variant at construction, and forwards
 * Text, CustomFontSize and IsEnabled to it, so markup can use one dark button type for either
 * variant.
 */
using ZennoTo.UI.VariantControl.ButtonDark;
using System.Windows.Controls;

namespace ZennoTo.UI.Control
{
    public class ButtonDark : UserControl, IButtonDark
    {
        private IButtonDark button;

        public ButtonDark()
        {
            // The inner button is created only for the JalsaVel and JalnoTia variants, and it is
            // then added as this control's child.
            if (App.Variant == App.AppVariant.JalsaVel)
            {
                button = new ButtonDarkJalsaVel();
            }
            else if (App.Variant == App.AppVariant.JalnoTia)
            {
                button = new ButtonDarkJalnoTia();
            }

            AddChild(button);
        }

        public string Text
        {
            get
            {
                return button.Text;
            }

            set
            {
                button.Text = value;
            }
        }

        public double CustomFontSize
        {
            get
            {
                return button.CustomFontSize;
            }

            set
            {
                button.CustomFontSize = value;
            }
        }

        /// <summary>
        /// Hides the inherited IsEnabled. Setting it disables both this wrapper and the inner
        /// button, while the getter reads only the inner button.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return button.IsEnabled;
            }

            set
            {
                base.IsEnabled = value;
                button.IsEnabled = value;
            }
        }
    }
}
