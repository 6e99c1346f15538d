using UnityEngine;

/// <summary>
/// Level failed popup.
/// </summary>
public class PUIPopupLevelFail : PUIBase {
    public void Show() {
        gameObject.SetActive(true);
    }
}
