/*
 * Logs this object's name whenever it is enabled or disabled.
 */
using UnityEngine;

public class OnEnable_Trace : MonoBehaviour {

    void OnEnable() {
        Debug.Log(name + ": OnEnable.");
    }

    void OnDisable() {
        Debug.Log(name + ": OnDisable.");
    }
}
