/*
 * Handles any exception left unhandled on the UI dispatcher. The handler marks it as handled,
 * appends a timestamped line about it to a per-variant log file, and then shuts the application
 * down. The log file is named relative to the current working directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace ZennoTo
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		public enum AppVariant { JalsaVel, JalnoTia }
		/// <summary>
		/// Variant is read across the program to build the install folder, the log file names, the
		/// resource keys and the pack URIs, so changing it changes all of them together.
		/// </summary>
		public static readonly AppVariant Variant = AppVariant.JalnoTia;
		public static readonly string Name = "Demo Rewards";

		public App()
		{
			this.Dispatcher.UnhandledException += OnDispatcherUnhandledException;
		}

		private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			e.Handled = true;
			File.AppendAllText(string.Format("{0}Extractor_log.txt", Variant.ToString()), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + getExceptionMessage(e.Exception) + "\r\n");
			Application.Current.Shutdown();
		}

		private static string getExceptionMessage(Exception e)
		{
			// Frame 0 is the method that threw. Without debug symbols the file name comes back
			// null and the line number 0.
			int lineNumber = new StackTrace(e, true).GetFrame(0).GetFileLineNumber();
			string fileName = new StackTrace(e, true).GetFrame(0).GetFileName();
			string returnString = string.Format("Exception: {0}, {1}, {2}", lineNumber, fileName, e.Message);

			// Only the first inner exception is reported; deeper nesting is not walked.
			if (e.InnerException != null)
			{
				lineNumber = new StackTrace(e.InnerException, true).GetFrame(0).GetFileLineNumber();
				fileName = new StackTrace(e.InnerException, true).GetFrame(0).GetFileName();
				returnString += "\r\n" +
					string.Format("Inner exception: {0}, {1}, {2}", lineNumber, fileName, e.InnerException.Message);
			}

			return returnString;
		}
	}
}
