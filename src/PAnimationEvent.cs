using System;
using UnityEngine;

/// <summary>
/// Receives the animation's end event and hands it to cbEnd.
/// </summary>
public class PAnimationEvent : MonoBehaviour {
    public Action cbEnd = null;

    public void OnAnimationEnd() {
        if (null != cbEnd) {
            cbEnd();
        }
    }
}
