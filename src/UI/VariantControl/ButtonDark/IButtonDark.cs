/*
 * Contract the ButtonDark wrapper uses to forward text, font size and enabled state to either dark
 * variant.
 */
namespace ZennoTo.UI.VariantControl.ButtonDark
{
    interface IButtonDark
    {
        string Text { get; set; }

        double CustomFontSize { get; set; }

        bool IsEnabled { get; set; }
    }
}
