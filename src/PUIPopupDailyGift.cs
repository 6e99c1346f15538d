using UnityEngine;

/// <summary>
/// Daily gift calendar: its day nodes are set up in order each time it opens.
/// </summary>
public class PUIPopupDailyGift : PUIBase {
    public PUIPopupDailyGiftNode[] nodes;

    public override void OnEnable() {
        base.OnEnable();
        for (int i = 0; i < nodes.Length; i++) {
            nodes[i].Init(i);
        }
    }
}
