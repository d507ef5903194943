/*
 * Plain serializable data holders describing a monster: its look, eye and teeth states, bug prefab
 * and flight settings, reward tiers and growth factors. PolypDynamics is nested inside
 * MonsterDefinition as a stiffness and gravity pair. Neither class has methods, so other code
 * reads and writes the public fields directly.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class PolypDynamics {
	public float m_Stiffness = 0.0f;
	public Vector3 m_Gravity = new Vector3(0.0f, 0.0f, 0.0f);
}

[System.Serializable]
public class MonsterDefinition
{
    public string name;
    public Color irisColor;
	public float growthFactor;
	public List<EyesDef> eyesDef; // list of eye states
	public EyeState leftEyeState;
	public EyeState rightEyeState;
	public TeethState teethState;

	public bool tail;

	// Bugs
	public GameObject bugPrefab;
	public AnimationClip[] flyingAnims;
	/// <summary>
	/// Separate flying speeds are kept for each mobile platform, and nothing in these classes
	/// chooses between them.
	/// </summary>
	public float bugFlyingSpeedAndroid;
	public float bugFlyingSpeedIos;
	public int polypBugsJumps;
	public BugColors bugTypes;
	public BugSpecials bugSpecials;
	public Vector3 timeLimit;

	public int greatReward;
	public int awesomeReward;

	// Rewards - number of the same type of food
	public BugsReward _1_StarBugs;
	public BugsReward _2_StarBugs;	
	/// <summary>
	/// The third and fifth tiers use BugSpecialsReward, while the other tiers use BugsReward.
	/// </summary>
	public BugSpecialsReward _3_StarBugs;	
	public BugsReward _4_StarBugs;	
	public BugSpecialsReward _5_StarBugs;	

    // For official monsters
    public AnimationClip[] laughingAnimations;
    public string environment;
    public float laughSpitch;
    public float laughMpitch;
    public float laughLpitch;
    public float laughXLpitch;
    public PolypDynamics polypDynamics;
    public Vector3 headLocalOffset;

    public GameObject polypHat;
    public string polypHatMatName;

    /// <summary>
    /// Growth defaults differ by body part: arms 0, polyps and feet 1, and trunk 0.5.
    /// </summary>
    public float armsGrowth = 0.0f;
    public float polypsGrowth = 1.0f;
    public float feetGrowth = 1.0f;
    public float trunkGrowth = 0.5f;
}
