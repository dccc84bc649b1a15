/*
 * Wraps one of two variant button implementations, chosen from App.Variant at construction, and
 * forwards Text, CustomFontSize and IsEnabled to it, so markup can use one button type for either
 * variant.
 */
using ZennoTo.UI.VariantControl.Button;
using System.Windows.Controls;

namespace ZennoTo.UI.Control
{
    public class Button : UserControl, IButton
    {
        private IButton button;

        public Button()
        {
            // The inner button is created only for the JalsaVel and JalnoTia variants, and the
            // choice stays fixed for the control's lifetime.
            if (App.Variant == App.AppVariant.JalsaVel)
            {
                button = new ButtonJalsaVel();
            }
            else if (App.Variant == App.AppVariant.JalnoTia)
            {
                button = new ButtonJalnoTia();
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
        /// Hides the inherited IsEnabled. The setter updates this control and the inner one so both
        /// agree, while the getter reports only the inner button's state.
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
