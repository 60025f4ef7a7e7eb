// Stand-in for Daikon Forge GUI's dfButton: a control that holds its caption; clicks come from
// the host as SendMessage calls, as the real event bindings make them.
public class dfButton : dfControl
{
    public string Text = "";
}
