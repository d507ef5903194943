using System;
using UnityEngine;

/// <summary>
/// Sits on "MusicManager" beside its AudioSource and holds the clips that GUI_Control swaps in:
/// the default track and the storage-cleared disco track.
/// </summary>
[Serializable]
public class MusicPlayer : MonoBehaviour
{
	public AudioClip defaultMusic;
	public AudioClip discoMusic;
}
