using UnityEngine;

/// <summary>
/// Shows itself for a lock gate stage that is not released yet.
/// </summary>
public class PUIPopupLevelLocked : PUIBase {
    public UILabel lbLevel;
    public int stageID;

    public void Init(int stageID) {
        this.stageID = stageID;
        lbLevel.text = stageID.ToString();
        gameObject.SetActive(true);
    }
}
