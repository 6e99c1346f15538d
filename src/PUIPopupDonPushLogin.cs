/*
 * Declares a popup type that adds no members beyond PUIBase.
 */
using UnityEngine;

public class PUIPopupDonPushLogin : PUIBase {

}
