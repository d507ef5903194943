using System;

/// <summary>
/// Index of each screen in GUI_Control.menuContainers; MainMenu is 1, where the menu history starts.
/// </summary>
[Serializable]
public enum Containers
{
	Background,
	MainMenu,
	Settings,
	Monsters,
	Loading,
	InGame,
	Pause,
	Finished,
	Storage,
	GemStore,
	CoinStore,
	ItemStore,
	QualityCheck,
	Rate,
	rSUR,
	PhotoshootResult,
	CrossPromo,
	MoreGames,
	AgeProtection,
	KamcordGemsAward,
	WechatGemsAward,
	WdjGemsAward,
}

/// <summary>
/// Each value is the line of the same number in Resources/L_[language].txt. Skin (50), Color (51)
/// and Accessory (65) are also read by number when a purchase names the item kind.
/// </summary>
[Serializable]
public enum LabelText
{
	Play, Monsters, Storage, Settings, Music, Sound, Quality, High, Low, Back,
	Yes, No, Loading, Pause, Resume, Home, Restart, QuitGame, BuyMonster, Coins,
	Gems, And, NoCoins, NoGems, NoCoinsAndGems, BuyForCoins, BuyForGems, NotEnoughCoins, NotEnoughGems, Free,
	SeeOffers, ComeBackTomorrow, ShareWechat, GotGems, WinGems, NoInternetConnection, NoWeChatApp, InAppInfo, ClearBugs, CollectBugs,
	Swipe, Hold, SwipeLeft, SwipeRight, SwipeUp, SwipeDown, Customize, Skins, Colors, Accessories,
	Skin, Color, Items, ItemStore, GemStore, CoinStore, MoreGames, RateUs, RateText, Later,
	NoThanks, BestScore, Time, BugsCaught, NoCombo, Accessory,
}

/// <summary>
/// Unity layer numbers of the monster's and the storage's colliders (InputController masks).
/// </summary>
[Serializable]
public enum Layers
{
	Mouth = 8,
	Eyes = 10,
	InputBlocker = 11,
	Podest = 12,
	AnimNode = 13,
	Head = 14,
	Polyps = 15,
	FootSearch = 18,
	Toes = 19,
	Bugs = 21,
	MouthCloser = 22,
	GuiBugs = 24,
	FeetReturner = 25,
	Belly = 26,
	InputPln = 28,
	LocalInput = 29,
}

/// <summary>
/// Accessory slot; also the index of the accessory carousel and of the saved slot.
/// </summary>
[Serializable]
public enum AcsrType
{
	Hands,
	Feet,
	Front,
	Back,
	Head,
	Eyes,
	Mouth,
	Polyps,
}

[Serializable]
public enum BuyItemType
{
	None,
	CustomSkin,
	CustomColor,
	CustomAcsr,
}

[Serializable]
public enum GemItemType
{
	InAppProduct,
	RewardedAction,
	ShareKamcord,
}

[Serializable]
public enum Modifier
{
	None,
	ArmsScale,
	TrunkMove,
}
