using UnityEngine;

/// <summary>
/// Base of every popup and UI part; derived classes override Awake and OnEnable and call the base.
/// </summary>
public class PUIBase : MonoBehaviour {
    public virtual void Awake() {
    }

    public virtual void OnEnable() {
    }
}
