/// <summary>
/// One of the six boosters.
/// </summary>
public class PBooster {
    public PItemManager.E_TYPE type;
    public string name;
    public int berry;
}

public class PCsvBooster : PCsv<PBooster> {
    public PCsvBooster() : base("Booster") {
    }

    /// <summary>
    /// The booster's row; null for a type that is no booster.
    /// </summary>
    public PBooster Get(PItemManager.E_TYPE type) {
        return list.Find(x => x.type == type);
    }
}
