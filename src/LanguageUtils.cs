using System.Globalization;

public class LanguageUtils
{
    /**
     * Code ISO a deux lettres de la langue du systeme
     */
    public static string Get2LetterISOCodeFromSystemLanguage()
    {
        return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
    }
}
