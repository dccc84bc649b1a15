using System.Windows.Controls;

namespace ZennoTo.UI.VariantControl.Button
{
	/// <summary>
	/// Interaction logic for ButtonJalsaVel.xaml
	/// </summary>
	public partial class ButtonJalsaVel : UserControl, IButton
	{
		private string text;

		public ButtonJalsaVel()
		{
			InitializeComponent();
		}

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
