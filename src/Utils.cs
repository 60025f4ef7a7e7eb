using UnityEngine;

public class Utils
{
    public static Transform FindChildByName(Transform target, string withName)
    {
        // The node passed in is checked first, so a match can be target itself.
        if (target.name == withName) return target;

        // Depth-first, in child order: the first match on the deepest leftmost branch wins over a
        // shallower one on a later branch.
        for (int i = 0; i < target.transform.childCount; i++)
        {
            Transform rval = FindChildByName(target.transform.GetChild(i), withName);
            if (rval != null)
                return rval;  // found, so break out of recursion.
        }
        return null;
    }

    public static Transform FindChildByTag(Transform target, string withTag)
    {
        // This compares with ==, while FindParentByTag uses CompareTag, which logs an error for an
        // undefined tag.
        if (target.tag == withTag) return target;

        for (int i = 0; i < target.transform.childCount; i++)
        {
            Transform rval = FindChildByTag(target.transform.GetChild(i), withTag);
            if (rval != null)
                return rval;  // found, so break out of recursion.
        }
        return null;
    }
    /* Module: FindParentByTag
     * This checks each parent and keeps going up until it either finds the tag it was 
     * looking for or it finds a parent without a parent!
     */
    public static GameObject FindParentByTag(Transform child, string tagName)
    {
        // The child itself is never checked; null is returned when no ancestor has the tag.
        GameObject parent = child.parent != null ? child.parent.gameObject : null;
        while (parent != null)
        {
            if (parent.CompareTag(tagName))
                return parent;
            parent = parent.transform.parent != null ? parent.transform.parent.gameObject : null;
        }
        return null;
    }
}
