using System.IO;
using UnityEngine;

public class BallUtils
{
    private static float DEFAULT_DPI = 160f; // densite de reference

    /**
     * Facteur des deplacements tactiles selon la densite de l'ecran (1 si inconnue)
     */
    public static float getDefaultFactorDPI()
    {
        if (Screen.dpi <= 0)
        {
            return 1f;
        }
        return Screen.dpi / DEFAULT_DPI;
    }

    /**
     * Cree ou remplace le fichier
     */
    public static FileStream CreateFile(string path)
    {
        return File.Create(path);
    }
}
