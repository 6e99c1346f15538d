/// <summary>
/// Number parsing that gives 0 for text that is no number.
/// </summary>
public static class GValueParse {
    public static int IntParse(string text) {
        int value;
        return int.TryParse(text, out value) ? value : 0;
    }
}
