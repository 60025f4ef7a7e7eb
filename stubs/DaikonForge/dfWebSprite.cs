// Stand-in for Daikon Forge GUI's dfWebSprite: LoadImage records the URL it would download and
// shows a blank texture in its place.
using UnityEngine;

public class dfWebSprite : dfControl
{
    public string    URL = "";
    public Texture2D Texture;

    /// <summary>The URL of the last LoadImage call that had one; empty before.</summary>
    public string LoadedURL { get; private set; } = "";

    /// <summary>With no URL there is nothing to load and no texture is shown.</summary>
    public void LoadImage()
    {
        if (string.IsNullOrEmpty(URL))
        {
            Texture = null;
            return;
        }
        LoadedURL = URL;
        Texture   = new Texture2D(1, 1);
    }
}
