using UnityEngine;

/// <summary>
/// The game's data tables, read once from src/Resources.
/// </summary>
public class PCsvManager : MonoBehaviour {
    public PCsvDailyGift csvDailyGift = new PCsvDailyGift();
    public PCsv<PQuest> csvQuest = new PCsv<PQuest>("Quest");
    public PCsvRoulette csvRoulette = new PCsvRoulette();
    public PCsvBooster csvBooster = new PCsvBooster();
}
