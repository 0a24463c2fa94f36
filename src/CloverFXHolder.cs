/*
 * Calls Init on every listed clover effect each time the object is enabled; ResetAll resets them
 * all on request.
 */
using UnityEngine;

public class CloverFXHolder : MonoBehaviour {

    public CloverFX[] cloversFX;

    void OnEnable () {
        InitAll ();
    }

    private void InitAll () {
        foreach (CloverFX c in cloversFX) {
            c.Init ();
        }
    }

    public void ResetAll () {
        foreach (CloverFX c in cloversFX) {
            c.Reset ();
        }
    }
}
