/*
 * Moves this object to a head target mirrored from the monster's eye target. SetVars must run
 * before the first Update, because it finds the MonsterController, the static front target and the
 * eye target that Update reads.
 */
using UnityEngine;

[System.Serializable]
public class HeadTarget : MonoBehaviour  {
	
	Transform eyeTarget;
	Transform tgtStaticFront;
	
	MonsterController monsterController;
	
	public virtual void  SetVars (){
		monsterController = (MonsterController) GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController));
		tgtStaticFront = GameObject.Find("__MonsterController").transform.Find("Head-Eye_OffsetTarget");
		eyeTarget = monsterController.eyeTgt;
	}
	
	void  Update (){
		Vector3 newPos = eyeTarget.position - tgtStaticFront.position;
		// The eye offset is rotated by mirrorHeadRot and halved. Then x is negated and the height
		// is reflected about the front target, with the head offsets added.
		Vector3 mirrorPos = tgtStaticFront.position + (Statics.mirrorHeadRot * newPos)/2;
		
		float deltaY = mirrorPos.y - tgtStaticFront.position.y;
		float invertedPos = -mirrorPos.x;
		
		transform.position = new Vector3(invertedPos, tgtStaticFront.position.y-deltaY+(Statics.headTgtOffset*monsterController.headOffsetAmt)+monsterController.headDefaultOffset, mirrorPos.z);
	}
}
