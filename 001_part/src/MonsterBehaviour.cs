using System;
using UnityEngine;

/// <summary>
/// Sits beside MonsterController on "__MonsterController" and names what the monster is doing;
/// each behaviour also sets where the eyes look.
/// </summary>
[Serializable]
public class MonsterBehaviour : MonoBehaviour
{
	public string currentBehaviour = "DefaultBhv";

	/// <summary>
	/// "DefaultBhv" gives the eyes back their own target; in the head and foot views they look
	/// at the player; a raised limb's behaviour turns them to the limb's target.
	/// </summary>
	public virtual void SetBehaviour(string behaviour)
	{
		currentBehaviour = behaviour;
		MonsterController monsterController = (MonsterController)GetComponent(typeof(MonsterController));
		Statics.playingBehaviours = behaviour != "DefaultBhv";
		if (behaviour == "DefaultBhv")
			monsterController.SetEyesTo(monsterController.eyeTgt);
		else if (behaviour == "HeadSearchBhv" || behaviour == "FootSearchBhv")
			monsterController.SetEyesTo(monsterController.playerEyesTarget);
		else
			monsterController.SetEyesTo(Statics.raisingTarget_Eye);
	}
}
