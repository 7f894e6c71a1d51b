using UnityEngine;

/// <summary>
/// Holds the fog mask texture; GameSaver keeps it in a file.
/// </summary>
public class FogOfWar : MonoBehaviour
{
    public Texture2D mask;

    /// <summary>
    /// A new mask is fully fogged (black).
    /// </summary>
    public void CreateNewMask()
    {
        mask = new Texture2D(128, 128);
        Color[] pixels = new Color[128 * 128];
        for (int i = 0; i < pixels.Length; i++)
        {
            pixels[i] = Color.black;
        }
        mask.SetPixels(pixels);
        mask.Apply();
    }

    /// <summary>
    /// Takes a saved mask; null (no file) starts a new one.
    /// </summary>
    public void LoadMask(Texture2D texture)
    {
        if (texture == null)
        {
            CreateNewMask();
        }
        else
        {
            mask = texture;
        }
    }
}
