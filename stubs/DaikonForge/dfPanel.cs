// Stand-in for Daikon Forge GUI's dfPanel: a container control with no state of its own.
public class dfPanel : dfControl
{
}
