using UnityEngine;

/// <summary>
/// Start popup of a stage: shows itself for the stage it is given.
/// </summary>
public class PUIPopupLevel : PUIBase {
    public UILabel lbLevel;
    public int stageID;
    public int stageIndex;
    public bool reward;

    public void Init(int stageID, int stageIndex, bool reward) {
        this.stageID = stageID;
        this.stageIndex = stageIndex;
        this.reward = reward;
        lbLevel.text = stageID.ToString();
        gameObject.SetActive(true);
    }
}
