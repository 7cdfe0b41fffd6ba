/*
 * Holds a music clip and, on Awake, looks up the title-music object.
 */
using UnityEngine;

[System.Serializable]
public class MusicController : MonoBehaviour
{
	public AudioClip NewMusic;

	public void Awake() {
		GameObject.Find("Title Music");
	
	}
}
