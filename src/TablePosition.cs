/*
 * Makes the UITable on this object lay out its children again every time the object is enabled.
 */
using UnityEngine;

public class TablePosition : MonoBehaviour
{
    private void OnEnable()
    {
        UITable tb = GetComponent<UITable>();
        tb.Reposition();   
    }

}
