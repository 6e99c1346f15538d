using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stack of open popups; the back key (Escape) sends the top one the method it pushed.
/// </summary>
public class PEscapeManager : MonoBehaviour {
    class PEscape {
        public GameObject go;
        public string method;
    }

    List<PEscape> listEscape = new List<PEscape>();

    public void Push(GameObject go, string method) {
        listEscape.Add(new PEscape() { go = go, method = method });
    }

    /// <summary>
    /// Removes the latest entry of go, wherever it stands in the stack.
    /// </summary>
    public void Pop(GameObject go) {
        int index = listEscape.FindLastIndex(x => x.go == go);
        if (0 <= index) {
            listEscape.RemoveAt(index);
        }
    }

    void Update() {
        if (false == Input.GetKeyDown(KeyCode.Escape) || 0 == listEscape.Count) {
            return;
        }

        var top = listEscape[listEscape.Count - 1];
        top.go.SendMessage(top.method);
    }
}
