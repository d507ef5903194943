/*
 * Plays and stops the monster's disco dance through the MonsterController on the same object.
 * dancing records a successful start, so StopDance stops the Animation only after StartDance
 * played the clip.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Sits beside MonsterController; plays its discoDanceAnimation on the monster while the
/// customization view is open.
/// </summary>
[Serializable]
public class MonsterDance : MonoBehaviour
{
	public bool dancing;

	public virtual IEnumerator StartDance()
	{
		MonsterController monsterController = (MonsterController)GetComponent(typeof(MonsterController));
		Animation monsterAnimation = (Animation)monsterController.monster.GetComponent(typeof(Animation));
		// A missing clip or Animation leaves dancing false.
		if (monsterController.discoDanceAnimation && monsterAnimation)
		{
			monsterAnimation.Play(monsterController.discoDanceAnimation.name);
			dancing = true;
		}
		yield break;
	}

	public virtual IEnumerator StopDance()
	{
		if (dancing)
		{
			MonsterController monsterController = (MonsterController)GetComponent(typeof(MonsterController));
			((Animation)monsterController.monster.GetComponent(typeof(Animation))).Stop();
			dancing = false;
		}
		yield break;
	}
}
