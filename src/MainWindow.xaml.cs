/*
 * Drives a small installer window. Once the window is rendered, it either offers to start or
 * uninstall an existing install, or runs the install pipeline on a background task. The pipeline
 * asks an update endpoint for a download URL, version and channel. It then downloads a zip into a
 * per-variant folder under local app data, extracts it there, writes optional info files and
 * creates a desktop shortcut to the launcher. Each step reports progress through updateMessage,
 * which posts text and button changes to the UI thread through the scheduler captured in the
 * constructor. The button handlers pick their action by comparing button text with translated
 * strings, so translations of those keys must differ.
 */
using ZennoTo.Network;
using ZennoTo.Translation;
using ZennoTo.UI;
using IWshRuntimeLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using File = System.IO.File;

namespace ZennoTo
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Ends with a backslash, so file names are appended to it directly, as in applicationPath
		/// + version + ".zip".
		/// </summary>
		private string applicationPath;
		/// <summary>
		/// Folder of the running executable; writeLog appends its lines to a file there.
		/// </summary>
		private string setupLocation;
		/// <summary>
		/// Starts as the variant name and is replaced by the name embedded in the executable's file
		/// name. It is sent as a request header and written to the username info file only when it
		/// differs from the default.
		/// </summary>
		private string jalsaVelUsername;
		/// <summary>
		/// The -a argument replaces everything before "/api/v1/".
		/// </summary>
		private string API;
		private string downloadUrl;
		private string version;
		private string channel;
		/// <summary>
		/// All command-line arguments after the executable, re-quoted. They are handed unchanged to
		/// the launcher when it is started from this window.
		/// </summary>
		private string arguments;
		/// <summary>
		/// Same as arguments but with -p and the value after it removed, so the password is not
		/// stored in the desktop shortcut.
		/// </summary>
		private string shortcutArguments;
		/// <summary>
		/// Base64 of "username:password" for HTTP Basic auth. It stays null unless both -u and -p
		/// are given with non-empty values.
		/// </summary>
		private string auth;

		private TaskScheduler context;

		public MainWindow()
		{
			applicationPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + string.Format("\\{0}\\", App.Variant.ToString());
			setupLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			jalsaVelUsername = App.Variant.ToString();
			API = "https://api.installer.example/api/v1/";
			// Must be captured here, on the UI thread, so that updateMessage can be called from
			// the background install task.
			context = TaskScheduler.FromCurrentSynchronizationContext();

			InitializeComponent();

			TranslationManager.Init();
			this.Title = App.Name;
			this.Icon = ResourceManager.GetIconBitmap();

			string username = "";
			string password = "";

			for (int i = 0; i < Environment.GetCommandLineArgs().Length; i++)
			{
				if (Environment.GetCommandLineArgs()[i] == "-a")
				{
					if (i + 1 < Environment.GetCommandLineArgs().Length)
					{
						API = Environment.GetCommandLineArgs()[i + 1] + "/api/v1/";
					}
				}
				else if (Environment.GetCommandLineArgs()[i] == "-u")
				{
					if (i + 1 < Environment.GetCommandLineArgs().Length)
					{
						username = Environment.GetCommandLineArgs()[i + 1];
					}
				}
				else if (Environment.GetCommandLineArgs()[i] == "-p")
				{
					if (i + 1 < Environment.GetCommandLineArgs().Length)
					{
						password = Environment.GetCommandLineArgs()[i + 1];
					}
				}
			}

			// Element 0 of GetCommandLineArgs is the program itself, so it is skipped.
			string[] args = Environment.GetCommandLineArgs().Skip(1).ToArray();
			arguments = joinArguments(args);
			// Drops each "-p" and the argument right after it; for example, [-u, name, -p, secret]
			// becomes "-u name".
			shortcutArguments = joinArguments(args.Where((arg, i) => arg != "-p" && (i == 0 || args[i - 1] != "-p")));

			if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
			{
				auth = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(username + ":" + password));
			}

			// Shows an empty message with both buttons hidden until Window_ContentRendered decides
			// what to do.
			updateMessage(TranslationManager.Key.None, TranslationManager.Key.None, TranslationManager.Key.None);
		}

		/// <summary>
		/// Quotes an argument only when it is empty or contains a space, tab or double quote.
		/// Inside quotes it follows Windows command-line escaping: backslashes before a quote are
		/// doubled and the quote is escaped, and trailing backslashes are doubled. For example, a
		/// b\ becomes "a b\\" and say "hi" becomes "say \"hi\"".
		/// </summary>
		private static string joinArguments(IEnumerable<string> args)
		{
			return string.Join(" ", args.Select(arg => arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0 ? arg
				: "\"" + Regex.Replace(Regex.Replace(arg, "(\\\\*)\"", "$1$1\\\""), "(\\\\+)$", "$1$1") + "\""));
		}

		private void Window_ContentRendered(object sender, EventArgs eventArgs)
		{
			// The existence of the install folder is the only test for an existing install; no
			// version is compared.
			if (Directory.Exists(applicationPath))
			{
				updateMessage(TranslationManager.Key.ApplicationAlreadyInstalled, TranslationManager.Key.StartApp, TranslationManager.Key.Uninstall);
			}
			else
			{
				installApplication();
			}
		}

		/// <summary>
		/// On any pipeline failure, the task removes the install folder and the desktop shortcut,
		/// so a later launch does not mistake a partial install for a finished one. If the folder
		/// was never created, Delete throws, the shortcut step is skipped, and the exception is
		/// only logged.
		/// </summary>
		private void installApplication()
		{
			Task.Run(() =>
			{
				if (!startInstallation())
				{
					try
					{
						Directory.Delete(applicationPath, true);

						string shortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + string.Format("\\{0}.lnk", App.Name);
						if (File.Exists(shortcutPath))
						{
							File.Delete(shortcutPath);
						}
					}
					catch (Exception ex)
					{
						writeLog(ex.ToString());
					}
				}
			});
		}

		/// <summary>
		/// Runs the steps in order and stops at the first failure, showing that step's error with
		/// Try Again and Close. It returns true only when every step succeeds.
		/// </summary>
		private bool startInstallation()
		{
			updateMessage(TranslationManager.Key.Preparing, TranslationManager.Key.None, TranslationManager.Key.None);

			// Matches names such as <Variant>Extractor_abc123.exe, optionally with a one-digit "
			// (n)" copy suffix. The alphanumeric part becomes the user name sent to the server.
			Regex regex = new Regex(string.Format("{0}Extractor_([a-zA-Z0-9]+)(\\s?\\(\\d\\))?\\.exe", App.Variant.ToString()));
			Match match = regex.Match(AppDomain.CurrentDomain.FriendlyName);

			if (match.Success)
			{
				jalsaVelUsername = match.Groups[1].Value;
			}

			updateMessage(TranslationManager.Key.CheckingLatestVersion, TranslationManager.Key.None, TranslationManager.Key.None);
			Network.Model.SimpleHttpResponse httpResponse = SimpleHttpClient.RestGet(API + "update", auth, jalsaVelUsername);

			// Only 200 passes. RestGet returns -1 for network errors and non-success codes, and in
			// that case Response holds the exception text that gets logged.
			if (httpResponse.Status != (int)HttpStatusCode.OK)
			{
				writeLog(httpResponse.Response);
				updateMessage(TranslationManager.Key.CannotCheckLatestVersion, TranslationManager.Key.TryAgain, TranslationManager.Key.Close);
				return false;
			}

			// Created before the reply is parsed, so a parse failure leaves a folder that
			// installApplication's cleanup removes.
			Directory.CreateDirectory(applicationPath);

			Match m = Regex.Match(httpResponse.Response, "\"url\":\\s*\"(.*?)\"");
			if (m.Success)
			{
				// Removing backslashes undoes JSON escaping of slashes, such as https:\/\/.
				downloadUrl = m.Groups[1].Value.Replace("\\", "");
			}
			else
			{
				updateMessage(TranslationManager.Key.CannotFindUrl, TranslationManager.Key.TryAgain, TranslationManager.Key.Close);
				return false;
			}

			m = Regex.Match(httpResponse.Response, "\"version\":\\s*\"(.*?)\"");
			// The version is used both as a folder name and as a zip name under applicationPath,
			// so it is accepted only when both resolve inside that folder. For example, "..\x" and
			// "" are rejected.
			if (m.Success && isInsideApplicationPath(m.Groups[1].Value) && isInsideApplicationPath(m.Groups[1].Value + ".zip"))
			{
				version = m.Groups[1].Value;
			}
			else
			{
				updateMessage(TranslationManager.Key.CannotFindVersion, TranslationManager.Key.TryAgain, TranslationManager.Key.Close);
				return false;
			}

			m = Regex.Match(httpResponse.Response, "\"channel\":\\s*\"(.*?)\"");
			if (m.Success)
			{
				channel = m.Groups[1].Value;
			}
			else
			{
				updateMessage(TranslationManager.Key.CannotFindChannel, TranslationManager.Key.TryAgain, TranslationManager.Key.Close);
				return false;
			}

			updateMessage(TranslationManager.Key.Downloading, TranslationManager.Key.None, TranslationManager.Key.None);
			if (!download())
			{
				updateMessage(TranslationManager.Key.CannotDownload, TranslationManager.Key.TryAgain, TranslationManager.Key.Close);
				return false;
			}

			updateMessage(TranslationManager.Key.Extracting, TranslationManager.Key.None, TranslationManager.Key.None);
			if (!extractZip())
			{
				updateMessage(TranslationManager.Key.CannotExtract, TranslationManager.Key.TryAgain, TranslationManager.Key.Close);
				return false;
			}

			updateMessage(TranslationManager.Key.CreatingInfoFiles, TranslationManager.Key.None, TranslationManager.Key.None);
			if (!createInfoFiles())
			{
				updateMessage(TranslationManager.Key.CannotCreateInfoFiles, TranslationManager.Key.TryAgain, TranslationManager.Key.Close);
				return false;
			}

			updateMessage(TranslationManager.Key.CreatingShortcut, TranslationManager.Key.None, TranslationManager.Key.None);
			if (!createShortcuts())
			{
				updateMessage(TranslationManager.Key.CannotCreateShortcut, TranslationManager.Key.TryAgain, TranslationManager.Key.Close);
				return false;
			}

			updateMessage(TranslationManager.Key.InstallationCompleted, TranslationManager.Key.StartApp, TranslationManager.Key.Close);
			return true;
		}

		/// <summary>
		/// Resolves both paths with GetFullPath and requires the result to be strictly longer than
		/// the base path and to start with it, ignoring case. Because the base ends with a
		/// backslash, the prefix test falls on a folder boundary. Invalid path characters make
		/// GetFullPath throw, which counts as outside.
		/// </summary>
		private bool isInsideApplicationPath(string relativePath)
		{
			try
			{
				string basePath = Path.GetFullPath(applicationPath);
				string fullPath = Path.GetFullPath(Path.Combine(applicationPath, relativePath));
				return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}

		private bool createInfoFiles()
		{
			try
			{
				// WriteAllText does not create folders, so this step relies on the zip containing
				// a folder named after the version; otherwise it logs and returns false. A file is
				// written only for a non-release channel or a non-default user name.
				if (channel != "release")
				{
					File.WriteAllText(applicationPath + version + "\\channel", channel);
				}

				if (jalsaVelUsername != App.Variant.ToString())
				{
					File.WriteAllText(applicationPath + version + "\\username", jalsaVelUsername);
				}

				return true;
			}
			catch (Exception ex)
			{
				writeLog(ex.ToString());
			}

			return false;
		}

		private bool createShortcuts()
		{
			try
			{
				//desktop
				createShortcut(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));

				return true;
			}
			catch (Exception ex)
			{
				writeLog(ex.ToString());
			}

			return false;
		}

		/// <summary>
		/// Uses the Windows Script Host COM object. The shortcut targets the variant's launcher in
		/// the install folder, takes icon.ico from there, and carries shortcutArguments.
		/// </summary>
		private void createShortcut(string path)
		{
			string shortcutLocation = Path.Combine(path, string.Format("{0}.lnk", App.Name));
			WshShell shell = new WshShell();
			IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutLocation);
			shortcut.Description = App.Name;
			shortcut.IconLocation = applicationPath + "icon.ico";
			shortcut.TargetPath = applicationPath + string.Format("{0}Launcher.exe", App.Variant.ToString());
			shortcut.Arguments = shortcutArguments;
			shortcut.Save();
		}

		/// <summary>
		/// ExtractToDirectory throws if an entry already exists in the target, so leftover files
		/// make this step fail. The zip is deleted only after a successful extract.
		/// </summary>
		private bool extractZip()
		{
			try
			{
				ZipFile.ExtractToDirectory(applicationPath + version + ".zip", applicationPath);
				File.Delete(applicationPath + version + ".zip");
				return true;
			}
			catch (Exception ex)
			{
				writeLog(ex.ToString());
			}

			return false;
		}

		/// <summary>
		/// DownloadFile blocks the background task until the whole zip is written; any error is
		/// logged and reported as false.
		/// </summary>
		private bool download()
		{
			try
			{
				using (WebClient client = new WebClient())
				{
					client.DownloadFile(new Uri(downloadUrl), applicationPath + version + ".zip");
				}

				return true;
			}
			catch (Exception ex)
			{
				writeLog(ex.ToString());
			}

			return false;
		}

		/// <summary>
		/// Order matters: Try Again after an uninstall error must be tested before the general Try
		/// Again, which reinstalls.
		/// </summary>
		private void primaryButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (primaryButton.Text == TranslationManager.GetTranslation(TranslationManager.Key.StartApp))
			{
				startApplication();
			}
			else if (primaryButton.Text == TranslationManager.GetTranslation(TranslationManager.Key.TryAgain) &&
				message.Text == TranslationManager.GetTranslation(TranslationManager.Key.UninstallingError))
			{
				uninstallApplication();
			}
			else if (primaryButton.Text == TranslationManager.GetTranslation(TranslationManager.Key.TryAgain))
			{
				installApplication();
			}
		}

		private void secondaryButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (secondaryButton.Text == TranslationManager.GetTranslation(TranslationManager.Key.Close))
			{
				Application.Current.Shutdown();
			}
			else if (secondaryButton.Text == TranslationManager.GetTranslation(TranslationManager.Key.Uninstall))
			{
				uninstallApplication();
			}
		}

		/// <summary>
		/// Runs on the UI thread and sets the message directly. The folder is deleted first, so if
		/// that fails the shortcuts stay in place and Try Again routes back here. It also removes a
		/// shortcut of the same name from the Startup folder.
		/// </summary>
		private void uninstallApplication()
		{
			primaryButton.Visibility = Visibility.Hidden;
			secondaryButton.Visibility = Visibility.Hidden;
			message.Text = TranslationManager.GetTranslation(TranslationManager.Key.Uninstalling);

			try
			{
				Directory.Delete(applicationPath, true);

				string shortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + string.Format("\\{0}.lnk", App.Name);
				if (File.Exists(shortcutPath))
				{
					File.Delete(shortcutPath);
				}

				shortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + string.Format("\\{0}.lnk", App.Name);
				if (File.Exists(shortcutPath))
				{
					File.Delete(shortcutPath);
				}
			}
			catch (Exception ex)
			{
				writeLog(ex.ToString());
				updateMessage(TranslationManager.Key.UninstallingError, TranslationManager.Key.TryAgain, TranslationManager.Key.Close);
				return;
			}

			updateMessage(TranslationManager.Key.UninstallingCompleted, TranslationManager.Key.None, TranslationManager.Key.Close);
		}

		/// <summary>
		/// Queues the change on the captured UI scheduler and returns without waiting, so it can be
		/// called from any thread. Key.None hides a button, but its text is still set from the None
		/// translation.
		/// </summary>
		private void updateMessage(TranslationManager.Key message, TranslationManager.Key primaryButton, TranslationManager.Key secondaryButton)
		{
			Task.Factory.StartNew(() =>
			{
				this.message.Text = TranslationManager.GetTranslation(message);

				if (primaryButton == TranslationManager.Key.None)
				{
					this.primaryButton.Visibility = Visibility.Hidden;
				}
				else
				{
					this.primaryButton.Visibility = Visibility.Visible;
				}

				if (secondaryButton == TranslationManager.Key.None)
				{
					this.secondaryButton.Visibility = Visibility.Hidden;
				}
				else
				{
					this.secondaryButton.Visibility = Visibility.Visible;
				}

				this.primaryButton.Text = TranslationManager.GetTranslation(primaryButton);
				this.secondaryButton.Text = TranslationManager.GetTranslation(secondaryButton);
			}, CancellationToken.None, TaskCreationOptions.None, context);
		}

		private void writeLog(string text)
		{
			// Unlike App's handler, this path does not depend on the working directory.
			File.AppendAllText(setupLocation + string.Format("\\{0}Extractor_log.txt", App.Variant.ToString()), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + text + "\r\n");
		}

		/// <summary>
		/// Passes the full original arguments, including any -p value, to the launcher and then
		/// exits. If the start fails, the window stays open offering only Close.
		/// </summary>
		private void startApplication()
		{
			try
			{
				System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo
				{
					FileName = string.Format("{0}{1}Launcher.exe", applicationPath, App.Variant.ToString()),
					Arguments = arguments
				};

				System.Diagnostics.Process.Start(processInfo);
				Application.Current.Shutdown();
			}
			catch (Exception ex)
			{
				updateMessage(TranslationManager.Key.CannotStartApplication, TranslationManager.Key.None, TranslationManager.Key.Close);
				writeLog(ex.ToString());
			}
		}

		private void close_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			Application.Current.Shutdown();
		}
	}
}
