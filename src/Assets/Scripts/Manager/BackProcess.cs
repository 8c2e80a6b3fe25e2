using UnityEngine;

// A standing object for work that outlives the popups.
public class BackProcess : MonoBehaviour
{
    public static BackProcess inst = null;

    void Awake()
    {
        inst = this;
    }
}
