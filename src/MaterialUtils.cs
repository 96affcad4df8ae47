/*
 * Lazily builds one shared holder of two star sprites and three colour materials, loaded from
 * Resources by path in the constructor; GetInstance creates it on first call and returns that same
 * object afterwards.
 */
using UnityEngine;

public class MaterialUtils
{
    private static MaterialUtils singleton; // singleton de cette classe

    public Sprite spriteStarLoose;
    public Sprite spriteStarWin;

    public Material defaultGreenMaterial;
    public Material defaultBlueMaterial;
    public Material defaultRedMaterial;

    public MaterialUtils()
    {
        // Resources.Load gives null for a missing asset, and the cast keeps it null, so a field
        // can stay empty.
        spriteStarLoose = (Sprite)Resources.Load("Images/star_loose", typeof(Sprite));
        spriteStarWin = (Sprite)Resources.Load("Images/star_win", typeof(Sprite));
        defaultGreenMaterial = (Material)Resources.Load("Materials/default_green", typeof(Material));
        defaultBlueMaterial = (Material)Resources.Load("Materials/default_blue", typeof(Material));
        defaultRedMaterial = (Material)Resources.Load("Materials/default_red", typeof(Material));
    }

    public static MaterialUtils GetInstance()
    {
        if (singleton == null)
            singleton = new MaterialUtils();
        return singleton;
    }
}
