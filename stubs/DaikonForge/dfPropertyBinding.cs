// Stand-in for Daikon Forge GUI's property binding: a component of the scene that keeps a label's
// text equal to a member (field or property) of another component, as the scene shows values that
// the scripts compute only for display.
using UnityEngine;

public class dfPropertyBinding : MonoBehaviour
{
    public Component DataSource;
    public string    DataMember;
    public dfLabel   DataTarget;

    /// <summary>After Update and the coroutines, so the label shows this frame's value.</summary>
    void LateUpdate()
    {
        var field = DataSource.GetType().GetField(DataMember);
        object value = field != null ? field.GetValue(DataSource) : DataSource.GetType().GetProperty(DataMember).GetValue(DataSource);
        DataTarget.Text = value == null ? "" : value.ToString();
    }
}
