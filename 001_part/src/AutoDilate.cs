using System;
using UnityEngine;

/// <summary>
/// Slowly widens and narrows the pupils. It works on the one eye material that
/// MonsterController.SetMonsterEyeMtl shares between every eyeball.
/// </summary>
[Serializable]
public class AutoDilate : MonoBehaviour
{
	public static Material monsterEyeMtl;
	public float minDilation = 1.2f;
	public float maxDilation = 2f;
	public float cycleSeconds = 4f;
	private float timer;

	public virtual void Update()
	{
		if (!monsterEyeMtl)
			return;
		timer = (timer + Time.deltaTime) % cycleSeconds;
		// Goes from min to max and back once per cycle.
		float wave = Mathf.Abs(timer / cycleSeconds * 2f - 1f);
		monsterEyeMtl.SetFloat("_Dilation", Mathf.Lerp(maxDilation, minDilation, wave));
	}
}
