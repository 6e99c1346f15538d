using UnityEngine;

/// <summary>
/// One item of the lab list.
/// </summary>
public class PUIPopupLabNode : PUIBase {
    public int index;

    public void Init(int index) {
        this.index = index;
    }
}
