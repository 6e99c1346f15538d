using UnityEngine;

/// <summary>
/// The one instance of T in the scene; made on a new GameObject on first use when the scene has none.
/// </summary>
public class GSingletonMono<T> where T : MonoBehaviour {
    static T inst = null;

    public static T Inst {
        get {
            if (null == inst) {
                inst = Object.FindObjectOfType<T>();
            }
            if (null == inst) {
                inst = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return inst;
        }
    }
}
