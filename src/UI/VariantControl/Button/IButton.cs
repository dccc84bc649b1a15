/*
 * Shared contract that lets the Button wrapper forward text, font size and enabled state to either
 * variant.
 */
namespace ZennoTo.UI.VariantControl.Button
{
    interface IButton
    {
        string Text { get; set; }

        double CustomFontSize { get; set; }

        bool IsEnabled { get; set; }
    }
}
