// Stand-in for Daikon Forge GUI's dfWebSprite: LoadImage shows a blank texture in place of the
// image at URL, which it does not download.
using UnityEngine;

public class dfWebSprite : dfControl
{
    public string    URL = "";
    public Texture2D Texture;

    /// <summary>With no URL there is nothing to load and no texture is shown.</summary>
    public void LoadImage()
    {
        if (string.IsNullOrEmpty(URL))
        {
            Texture = null;
            return;
        }
        Texture = new Texture2D(1, 1);
    }
}
