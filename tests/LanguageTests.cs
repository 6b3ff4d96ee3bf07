using Xunit;

// Texts in the chosen language from the TextInfo records.
public class LanguageTests
{
    [Fact]
    public void GetTextGivesTheLanguagesTextOrTheKeyWhenTheTranslationIsEmpty()
    {
        Play.Fresh();
        LanguageCtrl texts = LanguageCtrl.Sington();
        try
        {
            Assert.Equal("PLAY", texts.GetText("t0"));
            Assert.Equal("t7", texts.GetText("t7"));    // its English is empty
            LanguageCtrl.nowLanguage = "Cn";
            Assert.Equal("开始", texts.GetText("t0"));
            Assert.Equal("提示", texts.GetText("t7"));
        }
        finally { LanguageCtrl.nowLanguage = "En"; }
    }
}
