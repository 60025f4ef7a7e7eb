// Stand-in for Daikon Forge GUI's dfLabel: a control that holds its text.
public class dfLabel : dfControl
{
    public string Text = "";
}
