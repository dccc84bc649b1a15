/*
 * Checks that Init yields the English texts for four keys, that Key.None maps to an empty string,
 * and that an undefined key value such as 999 falls back to "UnknownTranslation". Init is called
 * before any lookup.
 */
using ZennoTo.Translation;
using Xunit;

namespace ZennoTo.Tests
{
    public class TranslationManagerTests
    {
        [Fact]
        public void InitGivesTheEnglishTextsThatMainWindowComparesWith()
        {
            TranslationManager.Init();

            Assert.Equal("Launch", TranslationManager.GetTranslation(TranslationManager.Key.StartApp));
            Assert.Equal("Try again", TranslationManager.GetTranslation(TranslationManager.Key.TryAgain));
            Assert.Equal("Close", TranslationManager.GetTranslation(TranslationManager.Key.Close));
            Assert.Equal("Uninstall", TranslationManager.GetTranslation(TranslationManager.Key.Uninstall));
            Assert.Equal("", TranslationManager.GetTranslation(TranslationManager.Key.None));
            Assert.Equal("UnknownTranslation", TranslationManager.GetTranslation((TranslationManager.Key)999));
        }
    }
}
