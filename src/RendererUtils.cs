using UnityEngine;

public class RendererUtils
{
    /**
     * Applique le materiel a tous les Renderer sous le transform
     */
    public static void changeMaterial(Transform transform, Material material)
    {
        foreach (Renderer rend in transform.GetComponentsInChildren<Renderer>())
        {
            rend.material = material;
        }
    }
}
