/*
 * Holds every user-facing installer and uninstaller string in English and Polish, keyed by an
 * enum, and returns the one for the current language. Init must run first. It builds both
 * dictionaries from paired addTranslation calls and sets the language, and GetTranslation reads
 * that shared static state. Before Init the dictionaries are null, so a lookup throws.
 */
using System.Collections.Generic;
using System.Globalization;

namespace ZennoTo.Translation
{
    /// <summary>
    /// Static-only. All state lives in the static fields below and is shared across the whole
    /// process.
    /// </summary>
    public class TranslationManager
    {
        public enum Key
        {
            /// <summary>
            /// Maps to an empty string in both languages, so looking it up yields "" rather than
            /// the unknown-key placeholder.
            /// </summary>
            None,
            ApplicationAlreadyInstalled,
            Preparing,
            CheckingLatestVersion,
            CannotCheckLatestVersion,
            CannotFindUrl,
            CannotFindMd5,
            CannotFindVersion,
            Downloading,
            CannotDownload,
            Extracting,
            CannotExtract,
            CreatingShortcut,
            CannotCreateShortcut,
            InstallationCompleted,
            Uninstalling,
            UninstallingCompleted,
            UninstallingError,
            Close,
            Uninstall,
            StartApp,
            TryAgain,
            CannotStartApplication,
            CannotFindChannel,
            CreatingInfoFiles,
            CannotCreateInfoFiles,
        }

        /// <summary>
        /// English and Polish texts are kept in separate dictionaries with the same key set, and
        /// only addTranslation fills them.
        /// </summary>
        private static Dictionary<Key, string> englishList;
        private static Dictionary<Key, string> polishList;
        /// <summary>
        /// Starts as the two-letter code of the installed UI culture, such as "pl" or "en", but
        /// Init replaces it with "en".
        /// </summary>
        private static string language = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;

        /// <summary>
        /// Creates fresh dictionaries before adding entries, so a second call to Init rebuilds them
        /// instead of failing on duplicate keys.
        /// </summary>
        public static void Init()
        {
            englishList = new Dictionary<Key, string>();
            polishList = new Dictionary<Key, string>();

            // Configuration
            language = "en";

            addTranslation(Key.None, "", "");
            addTranslation(Key.ApplicationAlreadyInstalled, "Application is already installed.", "Aplikacja jest już zainstalowana.");
            // Progress percentages are part of the message text (0, 20, 40, 60, 80, 90 and 100
            // across the steps), so reordering or adding a step means editing these strings in
            // both languages too.
            addTranslation(Key.Preparing, "Preparing for the installation... (0%)", "Przygotowywanie do instalacji... (0%).");
            addTranslation(Key.CheckingLatestVersion, "Checking the latest version... (20%)", "Sprawdzanie najnowszej wersji... (20%).");
            addTranslation(Key.CannotCheckLatestVersion, "Cannot connect to server.", "Błąd podczas sprawdzania najnowszej wersji.");
            addTranslation(Key.CannotFindUrl, "Cannot find url for the latest version.", "Błąd podczas ustalania adresu pobierania.");
            addTranslation(Key.CannotFindMd5, "Cannot find checksum for the latest version.", "Błąd podczas ustalania sum kontrolnych.");
            addTranslation(Key.CannotFindVersion, "Cannot find version code for the latest version.", "Błąd podczas ustalania numeru wersji.");
            addTranslation(Key.CannotFindChannel, "Cannot find update channel.", "Błąd podczas ustalania kanału aktualizacji.");
            addTranslation(Key.Downloading, "Downloading... (40%)", "Pobieranie... (40%).");
            addTranslation(Key.Extracting, "Extracting... (60%)", "Wypakowywanie... (60%).");
            addTranslation(Key.CannotExtract, "Cannot extract the archive.", "Błąd podczas wypakowywania.");
            addTranslation(Key.CannotDownload, "Cannot download the latest version. Please check your internet connection.", "Błąd pobierania. Upewnij się, że połączenie z Internetem jest aktywne.");
            addTranslation(Key.CreatingShortcut, "Creating shortcuts... (80%)", "Tworzenie skrótu... (80%)");
            addTranslation(Key.CannotCreateShortcut, "Cannot create the shortcut.", "Błąd podczas tworzenia skrótu.");
            addTranslation(Key.CreatingInfoFiles, "Creating info files... (90%)", "Tworzenie plików informacji... (90%)");
            addTranslation(Key.CannotCreateInfoFiles, "Cannot create info files.", "Błąd podczas tworzenia plików informacji.");
            addTranslation(Key.InstallationCompleted, "Installation completed. (100%)", "Instalacja zakończona... (100%)");
            addTranslation(Key.Uninstalling, "Uninstalling...", "Odinstalowywanie...");
            addTranslation(Key.UninstallingCompleted, "Uninstalling completed.", "Odinstalowywanie zakończone.");
            addTranslation(Key.UninstallingError, "There is a problem with uninstalling application. Make sure that you closed the application.", "Błąd podczas odinstalowywania. Upewnij się, że aplikacja jest zamknięta.");
            addTranslation(Key.Close, "Close", "Zamknij");
            addTranslation(Key.Uninstall, "Uninstall", "Odinstaluj");
            addTranslation(Key.StartApp, "Launch", "Uruchom");
            addTranslation(Key.TryAgain, "Try again", "Spróbuj ponownie");
            addTranslation(Key.CannotStartApplication, "Cannot find application. Please reinstall application.", "Nie znaleziono aplikacji. Zainstaluj aplikację ponownie.");
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so each key may be added
        /// only once per Init. Adding to both dictionaries together keeps their key sets identical.
        /// </summary>
        private static void addTranslation(Key key, string english, string polish)
        {
            englishList.Add(key, english);
            polishList.Add(key, polish);
        }

        /// <summary>
        /// Uses the Polish list only when language is exactly "pl"; any other code uses English. A
        /// key missing from the chosen list returns "UnknownTranslation" with no fallback to the
        /// other language. For example, with language "en" and a key never added, the result is
        /// "UnknownTranslation".
        /// </summary>
        public static string GetTranslation(Key key)
        {
            if (language == "pl")
            {
                if (polishList.ContainsKey(key))
                {
                    return polishList[key];
                }
            } else if (englishList.ContainsKey(key))
            {
                return englishList[key];
            }

            return "UnknownTranslation";
        }
    }
}
