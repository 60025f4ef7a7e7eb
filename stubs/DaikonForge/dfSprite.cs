// Stand-in for Daikon Forge GUI's dfSprite: a control that shows one sprite of an atlas by name.
public class dfSprite : dfControl
{
    public dfAtlas Atlas;
    public string  SpriteName = "";
}
