/*
 * Lists named body parts and other anchor points, plus None, as serializable enum values numbered
 * in declaration order.
 */
using UnityEngine;

[System.Serializable]
public enum TutParent {
	
	Mouth,
	Head,
	
	Arm_L,
	Arm_R,
	
	Eye_L,
	Eye_R,
	
	Foot_L,
	Foot_R,
	
	Toe_R,
	Toe_L,
	
	Fat_R,
	Fat_L,
		
	None,
	
	Tongue,
	
	Trunk,
	
	MouthStretch,
	MouthCloser,

	TrunkFootL,
	TrunkFootR,

	HeadRot,
	
	
	Polyp,
	
	EyeLStretch,
	EyeRStretch,
	
	Polyp_C,
	Polyp_R,
	
	Belly,
}
