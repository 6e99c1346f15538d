using UnityEngine;

/// <summary>
/// Plays a sound once: the clip at a Resources path on this object's AudioSource.
/// </summary>
public class GSoundManager : MonoBehaviour {
    public void Add(string path) {
        var clip = Resources.Load(path) as AudioClip;
        if (null == clip) {
            Debug.LogError(string.Format("GSoundManager:Add() not found sound {0}", path));
            return;
        }

        var source = GetComponent<AudioSource>();
        if (null == source) {
            source = gameObject.AddComponent<AudioSource>();
        }
        source.PlayOneShot(clip);
    }
}
