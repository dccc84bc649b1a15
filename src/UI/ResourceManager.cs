/*
 * Looks up variant-specific UI assets. Colors come from application resources keyed by color name
 * plus variant name, and icons and images come from pack URIs into the variant's Extractor
 * assembly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZennoTo.UI
{
	public class ResourceManager
	{
		public enum AppColor { Accent, Background, BackgroundAccent, Text, TextDark, TextAccentDark, SecondaryAccent, SecondaryAccentDarkest }
		public enum Image { Logo }

		public static SolidColorBrush GetColor(ResourceManager.AppColor color)
		{
			// For example, Accent with JalnoTia reads the key AccentJalnoTia; a missing key yields
			// null from the cast.
			return (SolidColorBrush)Application.Current.Resources[color.ToString() + App.Variant.ToString()];
		}

		public static Icon GetIcon()
		{
			using (Stream iconStream = Application.GetResourceStream(GetUri(string.Format("Resources/icon_{0}.ico", App.Variant.ToString()))).Stream)
			{
				return new Icon(iconStream);
			}
		}

		public static BitmapImage GetIconBitmap()
		{
			return new BitmapImage(GetUri(string.Format("Resources/icon_{0}.ico", App.Variant.ToString())));
		}

		public static BitmapImage GetImage(Image image)
		{
			return new BitmapImage(GetUri(string.Format("Resources/{0}_{1}.png", image.ToString(), App.Variant.ToString())));
		}

		public static Uri GetUri(string resource)
		{
			// The pack URI names the assembly <Variant>Extractor, so resources must be compiled
			// into an assembly with exactly that name.
			return new Uri(string.Format("pack://application:,,,/{0}Extractor;component/{1}", App.Variant.ToString(), resource), UriKind.Absolute);
		}
	}
}
