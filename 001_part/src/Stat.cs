/*
 * Names player settings, counters, one-time flags, monster unlocks and per-monster best-score keys
 * as one enum, numbered from zero in declaration order.
 */
using UnityEngine;

[System.Serializable]
public enum Stat{
	appVersionPlayed,
	numberOfStartups,
	adsInactive,
	quality,
	coins,
	gems,
	musicOn,
	sfxOn,
	monster_2_unlocked,
	monster_3_unlocked,
	monster_4_unlocked,
	monster_5_unlocked,
	monster_6_unlocked,
	everSeenTutorial,
	everClickedTutorial,
	everClickedPhotoshoot,
	everSeenStorageTutorial,
	everSeenScriptedTutorial,
	everSeenNeekoCarouselTutorial,
	everSeenMeekoCarouselTutorial,
	seenBugTut,
	placedTutorialBugs,
	totalBugsHunted,
	totalOrangeBugsHunted,
	totalBlueBugsHunted,
	totalPurpleBugsHunted,
	totalRedBugsHunted,
	totalGreenBugsHunted,
	
	totalClearedTimes,
	monster_1_bScore,
	monster_2_bScore,
	monster_3_bScore,
	monster_4_bScore,
	monster_5_bScore,
	monster_6_bScore,
	
	
	doneItemSelectTut,
	doneItemUseTut,
	doneItemUnlockTut,
	doneItemGetTut,
	
	didGetKamcordGems,
	didSetStartngItems,
	didShareKamcord,
	didLikeFB,
	didGetFbLikeGems,
	
	doneSkinSelectTut,
	doneColorSelectTut,

	wandoujiaAttempt,

	/// <summary>
	/// Its value equals the number of members declared before it, so new members belong above it to
	/// keep that count right.
	/// </summary>
	NumberOfElements,
}
