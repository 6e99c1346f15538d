using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools prefab instances by path: Delete hides an instance and keeps it for the next Add of the same path.
/// </summary>
public class GPoolManager : MonoBehaviour {
    Dictionary<string, Stack<GameObject>> hashPool = new Dictionary<string, Stack<GameObject>>();
    Dictionary<GameObject, string> hashPath = new Dictionary<GameObject, string>();

    /// <summary>
    /// A pooled or new instance of the prefab under tmParent, still inactive when pooled; null when there is
    /// no such prefab.
    /// </summary>
    public GameObject Add(string path, Transform tmParent) {
        GameObject go = null;
        Stack<GameObject> pool;
        while (null == go && hashPool.TryGetValue(path, out pool) && 0 < pool.Count) {
            go = pool.Pop();
        }

        if (null == go) {
            var prefab = Resources.Load(path) as GameObject;
            if (null == prefab) {
                return null;
            }
            go = Instantiate(prefab) as GameObject;
            hashPath[go] = path;
        }

        go.transform.parent = tmParent;
        return go;
    }

    public void Delete(GameObject go) {
        string path;
        if (null == go || false == hashPath.TryGetValue(go, out path)) {
            return;
        }

        go.SetActive(false);
        go.transform.parent = transform;

        Stack<GameObject> pool;
        if (false == hashPool.TryGetValue(path, out pool)) {
            pool = hashPool[path] = new Stack<GameObject>();
        }
        pool.Push(go);
    }
}
