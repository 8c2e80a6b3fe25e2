/*
 * Awake records itself in inst and creates an inactive child named DebugPanel, held in baseObject.
 */
using UnityEngine;

public class TestLocationService : MonoBehaviour
{
    public static TestLocationService inst = null;
    public GameObject baseObject;   // the debug panel

    void Awake()
    {
        inst = this;
        baseObject = new GameObject("DebugPanel");
        baseObject.transform.parent = transform;
        baseObject.SetActive(false);
    }
}
