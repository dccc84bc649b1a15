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
		private string text;

		public ButtonJalsaVel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Stores the text and puts it straight onto the inner button without changing its case.
		/// </summary>
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				button.Content = text;
			}
		}

		/// <summary>
		/// Reads and writes the inner button's font size.
		/// </summary>
		public double CustomFontSize
		{
			get
			{
				return button.FontSize;
			}
			set
			{
				button.FontSize = value;
			}
		}

		/// <summary>
		/// Hides UserControl.IsEnabled and sets both the inner button and the control. Code that
		/// sets it through a UIElement reference reaches only the base property, which leaves the
		/// inner button unchanged.
		/// </summary>
		public new bool IsEnabled
		{
			get
			{
				return button.IsEnabled;
			}
			set
			{
				button.IsEnabled = value;
				base.IsEnabled = value;
			}
		}
	}
}
