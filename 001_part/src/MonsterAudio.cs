using System;
using UnityEngine;

/// <summary>
/// Marks the monster controller object that plays the monster's own sounds; the sounds are
/// chosen through Statics.monsterAudioDef.
/// </summary>
[Serializable]
public class MonsterAudio : MonoBehaviour
{
}
