using UnityEngine;

/// <summary>
/// Popups shared with the in-game board.
/// </summary>
public class PUIManager : MonoBehaviour {
    public PUIPopupLevelFail uiPopupLevelFail;
}
