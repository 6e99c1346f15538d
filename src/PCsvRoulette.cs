using System;

/// <summary>
/// One roulette prize: the animator trigger that shows it, the item and count (Total for none), its weight
/// and its text in each language.
/// </summary>
public class PRoulette {
    public int seq;
    public string ani;
    public PItemManager.E_TYPE type;
    public int count;
    public int weight;
    public string desc;
    public string en;
    public string kr;
    public string jp;
    public string cn;
    public string br;
    public string thai;
}

public class PCsvRoulette : PCsv<PRoulette> {
    static readonly Random random = new Random();

    public PCsvRoulette() : base("Roulette") {
    }

    /// <summary>
    /// A prize picked by weight: a row of weight 2 comes twice as often as one of weight 1, and 0 never.
    /// </summary>
    public PRoulette GetRandom() {
        int total = 0;
        foreach (var row in list) {
            total += row.weight;
        }

        int pick = random.Next(total);
        foreach (var row in list) {
            if (pick < row.weight) {
                return row;
            }
            pick -= row.weight;
        }
        return null;
    }
}
