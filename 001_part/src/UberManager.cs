using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Switches of the build: rating prompts, age gate, Chinese market services, the more-games and
/// photo buttons.
/// </summary>
[Serializable]
public class BuildInfo
{
	public bool rate = true;
	public bool ageProtection;
	public bool chineseVersion;
	public bool moreGames = true;
	public bool photoMode = true;
}

/// <summary>
/// The component on "__UberManager": the player's saved state (stats, storage, owned items and
/// customizations, in PlayerPrefs), the settings of the build, the labels of the language, sound
/// and quality, and the set-up of the loaded monster. initialization stays true until Start.
/// </summary>
[Serializable]
public class UberManager : MonoBehaviour
{
	const int monstersCount = 6;

	[NonSerialized] public static bool initialization = true;
	[NonSerialized] public static string language = "English";
	[NonSerialized] public static BuildInfo buildInfo = new BuildInfo();
	// fv: creatures, items and customizations may cost gems as well as coins.
	[NonSerialized] public static bool fv;

	[NonSerialized] public static List<float> stats = new List<float>();
	[NonSerialized] public static List<int> monsterPrices = new List<int>();
	[NonSerialized] public static List<int> monsterFreePrices = new List<int>();
	[NonSerialized] public static List<int> monsterGemPrices = new List<int>();
	[NonSerialized] public static int fbLikeAward = 5;
	[NonSerialized] public static int kamcordShareAward = 5;
	[NonSerialized] public static int wechatAward = 5;
	[NonSerialized] public static int wandoujiaAward = 5;
	[NonSerialized] public static int wandoujiaAttempts = 3;
	[NonSerialized] public static int gemVideoReward;
	[NonSerialized] public static int adTry;
	[NonSerialized] public static float maxMusicVolume = 1f;

	// Storage: every stored bug is in caughtSpecies and in one of the five columns.
	[NonSerialized] public static List<BugSpecies> caughtSpecies = new List<BugSpecies>();
	[NonSerialized] public static List<BugSpecies> caughtColumn_1 = new List<BugSpecies>();
	[NonSerialized] public static List<BugSpecies> caughtColumn_2 = new List<BugSpecies>();
	[NonSerialized] public static List<BugSpecies> caughtColumn_3 = new List<BugSpecies>();
	[NonSerialized] public static List<BugSpecies> caughtColumn_4 = new List<BugSpecies>();
	[NonSerialized] public static List<BugSpecies> caughtColumn_5 = new List<BugSpecies>();
	[NonSerialized] public static List<List<BugSpecies>> caughtColumns = new List<List<BugSpecies>> { caughtColumn_1, caughtColumn_2, caughtColumn_3, caughtColumn_4, caughtColumn_5 };
	// One reward per storage slot: x -1 a coin, -2 a gem, otherwise (item index, amount).
	[NonSerialized] public static List<Vector2> storageItems = new List<Vector2>();
	[NonSerialized] public static List<int> bugCoinsActives = new List<int>();
	// (item index, amount) pairs.
	[NonSerialized] public static List<Vector2> ownedItems = new List<Vector2>();
	[NonSerialized] public static List<Vector2> gainedItems = new List<Vector2>();
	[NonSerialized] public static List<BugSpecies> caughtInPlaythrough = new List<BugSpecies>();
	[NonSerialized] public static int caughtInPlaythroughNo;
	[NonSerialized] public static List<BugSpecies> hiddenSpecies = new List<BugSpecies>();
	[NonSerialized] public static List<GameObject> hiddenGuiBugs = new List<GameObject>();
	[NonSerialized] public static List<GameObject> visibleGuiBugs = new List<GameObject>();
	[NonSerialized] public static List<GameObject> awardedBugsGos = new List<GameObject>();
	[NonSerialized] public static List<BugSpecies> awardedSpecies = new List<BugSpecies>();
	[NonSerialized] public static int numberOfBugsCollected;
	[NonSerialized] public static int bugsClearedLastTime;
	[NonSerialized] public static Transform bugsLookAt;

	// Per monster (index loadedMonster - 1): skin, colour indexes, accessory string.
	[NonSerialized] public static List<int> customSavedSkins_Ints = new List<int>();
	[NonSerialized] public static List<int> customSavedColors_1_Ints = new List<int>();
	[NonSerialized] public static List<int> customSavedColors_2_Ints = new List<int>();
	[NonSerialized] public static List<int> customSavedColors_3_Ints = new List<int>();
	[NonSerialized] public static List<int> customSavedColors_Eyes_Ints = new List<int>();
	[NonSerialized] public static List<string> customSavedAcsrs_Strings = new List<string>();
	[NonSerialized] public static Color currentColor_1 = Color.white;
	[NonSerialized] public static Color currentColor_2 = Color.white;
	[NonSerialized] public static Color currentColor_3 = Color.white;
	[NonSerialized] public static Color currentEyeClr = Color.white;

	[NonSerialized] public static int loadedMonster = 1;
	[NonSerialized] public static MonsterDefinition monster;
	[NonSerialized] public static Object usedFont;

	public List<MonsterDefinition> monsters = new List<MonsterDefinition>();
	public Material monsterMtl;
	public Material monsterEyelidsMtl;
	public Material monsterEyeMtl;
	public Material monsterCustomMtl;
	public Material monsterCustomEyelidsMtl;
	public Light mainLight;
	public float mainLightDefaultIntensity = 1f;
	public Object usedFont_;
	public Object usedFontLarge_;
	public Object usedFontNumbers_;
	public string fbPageUrl;

	/// <summary>
	/// Loads the saved state and the labels of the language, before any other script starts.
	/// </summary>
	public virtual void Awake()
	{
		initialization = true;
		DontDestroyOnLoad(gameObject);
		usedFont = usedFont_;
		LoadStats();
		GUI_LabelReader labelReader = (GUI_LabelReader)GetComponent(typeof(GUI_LabelReader));
		if (!labelReader)
			labelReader = (GUI_LabelReader)gameObject.AddComponent(typeof(GUI_LabelReader));
		GUI_LabelReader.labels.Clear();
		labelReader.ReadLabels();
	}

	public virtual void Start()
	{
		stats[(int)Stat.numberOfStartups]++;
		GUI_Control.quality = stats[(int)Stat.quality] == 0 ? "Undefined" : stats[(int)Stat.quality] == 1 ? "Low" : "High";
		SaveStats();
		initialization = false;
	}

	/// <summary>
	/// A first run (nothing saved) starts with 500 coins, 10 gems, one of each of the first three
	/// items, an empty storage with its rewards laid out, and the free look for every monster.
	/// </summary>
	static void LoadStats()
	{
		stats = Parts("stats").ConvertAll(s => float.Parse(s, CultureInfo.InvariantCulture));
		bool firstRun = stats.Count == 0;
		while (stats.Count < (int)Stat.NumberOfElements)
			stats.Add(0f);
		if (firstRun)
		{
			stats[(int)Stat.coins] = 500;
			stats[(int)Stat.gems] = 10;
			stats[(int)Stat.didSetStartngItems] = 1;
		}

		monsterPrices = new List<int> { 0, 0, 1000, 2000, 3000, 4000, 5000 };
		monsterFreePrices = new List<int> { 0, 0, 500, 1000, 1500, 2000, 2500 };
		monsterGemPrices = new List<int> { 0, 0, 5, 10, 15, 20, 25 };
		for (int m = 2; m <= monstersCount; m++)
			if (stats[(int)Stat.monster_2_unlocked + m - 2] == 1)
				monsterPrices[m] = monsterFreePrices[m] = monsterGemPrices[m] = 0;

		caughtSpecies.Clear();
		string[] columns = PlayerPrefs.GetString("caughtColumns", string.Empty).Split('|');
		for (int c = 0; c < caughtColumns.Count; c++)
		{
			caughtColumns[c].Clear();
			if (c < columns.Length && columns[c] != string.Empty)
				foreach (string type in columns[c].Split(','))
				{
					BugSpecies species = new BugSpecies(int.Parse(type), caughtColumns[c].Count, c, caughtSpecies.Count, false);
					caughtColumns[c].Add(species);
					caughtSpecies.Add(species);
				}
		}
		bugCoinsActives = Parts("bugCoinsActives").ConvertAll(int.Parse);
		storageItems = Vectors("storageItems");
		for (int slot = storageItems.Count; slot < Statics.storageLimit; slot++)
			storageItems.Add(slot % 10 == 9 ? new Vector2(-2, 1) : slot % 10 == 4 ? new Vector2(0, 1) : new Vector2(-1, 0));
		ownedItems = firstRun ? new List<Vector2> { new Vector2(0, 1) } : Vectors("ownedItems");

		customSavedSkins_Ints = PerMonster("customSkins");
		customSavedColors_1_Ints = PerMonster("customColors_1");
		customSavedColors_2_Ints = PerMonster("customColors_2");
		customSavedColors_3_Ints = PerMonster("customColors_3");
		customSavedColors_Eyes_Ints = PerMonster("customColors_Eyes");
		customSavedAcsrs_Strings = new List<string>(PlayerPrefs.GetString("customAcsrs", string.Empty).Split('|'));
		if (customSavedAcsrs_Strings.Count != monstersCount)
		{
			customSavedAcsrs_Strings.Clear();
			for (int m = 0; m < monstersCount; m++)
				customSavedAcsrs_Strings.Add("0,1,2,3,4,5,6,7");
		}

		// An item is owned when it was bought or costs nothing.
		string bought = PlayerPrefs.GetString("boughtSkins", string.Empty);
		for (int i = 0; i < CustomizationSkins.customSkins.Count; i++)
			CustomizationSkins.customSkins[i].isBought = i < bought.Length ? bought[i] == '1' : CustomizationSkins.customSkins[i].coinPrice == 0;
		string[] boughtTables = PlayerPrefs.GetString("boughtColors", string.Empty).Split('|');
		List<CustomColor>[] colorTables = ColorTables();
		for (int t = 0; t < colorTables.Length; t++)
		{
			bought = t < boughtTables.Length ? boughtTables[t] : string.Empty;
			for (int i = 0; i < colorTables[t].Count; i++)
				colorTables[t][i].isBought = i < bought.Length ? bought[i] == '1' : colorTables[t][i].coinPrice == 0;
		}
		bought = PlayerPrefs.GetString("boughtAcsrs", string.Empty);
		for (int i = 0; i < CustomizationAccessories.customAcsrs.Count; i++)
			CustomizationAccessories.customAcsrs[i].isBought = i < bought.Length ? bought[i] == '1' : CustomizationAccessories.customAcsrs[i].coinPrice == 0;
	}

	/// <summary>
	/// Writes the saved state to PlayerPrefs: lists as comma-joined text, storage columns and
	/// per-table lists joined by "|", bought flags as one "0"/"1" character per item.
	/// </summary>
	public static void SaveStats()
	{
		PlayerPrefs.SetString("stats", string.Join(",", stats.ConvertAll(s => s.ToString(CultureInfo.InvariantCulture))));
		PlayerPrefs.SetString("caughtColumns", string.Join("|", caughtColumns.ConvertAll(c => string.Join(",", c.ConvertAll(s => s.specieType)))));
		PlayerPrefs.SetString("bugCoinsActives", string.Join(",", bugCoinsActives));
		PlayerPrefs.SetString("storageItems", Join(storageItems));
		PlayerPrefs.SetString("ownedItems", Join(ownedItems));
		PlayerPrefs.SetString("customSkins", string.Join(",", customSavedSkins_Ints));
		PlayerPrefs.SetString("customColors_1", string.Join(",", customSavedColors_1_Ints));
		PlayerPrefs.SetString("customColors_2", string.Join(",", customSavedColors_2_Ints));
		PlayerPrefs.SetString("customColors_3", string.Join(",", customSavedColors_3_Ints));
		PlayerPrefs.SetString("customColors_Eyes", string.Join(",", customSavedColors_Eyes_Ints));
		PlayerPrefs.SetString("customAcsrs", string.Join("|", customSavedAcsrs_Strings));
		PlayerPrefs.SetString("boughtSkins", string.Concat(CustomizationSkins.customSkins.ConvertAll(s => s.isBought ? "1" : "0")));
		PlayerPrefs.SetString("boughtColors", string.Join("|", Array.ConvertAll(ColorTables(), t => string.Concat(t.ConvertAll(c => c.isBought ? "1" : "0")))));
		PlayerPrefs.SetString("boughtAcsrs", string.Concat(CustomizationAccessories.customAcsrs.ConvertAll(a => a.isBought ? "1" : "0")));
		PlayerPrefs.Save();
	}

	static List<string> Parts(string key)
	{
		string saved = PlayerPrefs.GetString(key, string.Empty);
		return saved == string.Empty ? new List<string>() : new List<string>(saved.Split(','));
	}

	static List<Vector2> Vectors(string key)
	{
		return Parts(key).ConvertAll(s => new Vector2(float.Parse(s.Split(':')[0], CultureInfo.InvariantCulture), float.Parse(s.Split(':')[1], CultureInfo.InvariantCulture)));
	}

	static string Join(List<Vector2> vectors)
	{
		return string.Join(",", vectors.ConvertAll(v => v.x.ToString(CultureInfo.InvariantCulture) + ":" + v.y.ToString(CultureInfo.InvariantCulture)));
	}

	static List<int> PerMonster(string key)
	{
		List<int> saved = Parts(key).ConvertAll(int.Parse);
		return saved.Count == monstersCount ? saved : new List<int>(new int[monstersCount]);
	}

	static List<CustomColor>[] ColorTables()
	{
		return new[] { CustomizationColors.customColors, CustomizationColors.customColors_2, CustomizationColors.customColors_3, CustomizationColors.customColors_Eye };
	}

	/// <summary>
	/// Merges an (item index, amount) pair into ownedItems.
	/// </summary>
	public static void AddToOwnedItems(Vector2 item)
	{
		for (int i = 0; i < ownedItems.Count; i++)
			if (ownedItems[i].x == item.x)
			{
				ownedItems[i] = new Vector2(item.x, ownedItems[i].y + item.y);
				return;
			}
		ownedItems.Add(item);
	}

	/// <summary>
	/// Stores the bug at the bottom of the shortest column (the leftmost of equal ones).
	/// </summary>
	public static void AddToSmallestColumn(BugSpecies species)
	{
		List<BugSpecies> smallest = caughtColumn_1;
		foreach (List<BugSpecies> column in caughtColumns)
			if (column.Count < smallest.Count)
				smallest = column;
		species.column = caughtColumns.IndexOf(smallest);
		species.row = smallest.Count;
		smallest.Add(species);
	}

	public static void IndexCaughtSpecies()
	{
		for (int i = 0; i < caughtSpecies.Count; i++)
			caughtSpecies[i].caughtIndex = i;
	}

	public static int FindLargestColumnSize()
	{
		int largest = 0;
		foreach (List<BugSpecies> column in caughtColumns)
			largest = Mathf.Max(largest, column.Count);
		return largest;
	}

	/// <summary>
	/// Drops the collected bugs from storage and renumbers the rest.
	/// </summary>
	public static void RemoveCollected()
	{
		caughtSpecies.RemoveAll(s => s.collected);
		foreach (List<BugSpecies> column in caughtColumns)
			column.RemoveAll(s => s.collected);
		IndexCaughtSpecies();
	}

	/// <summary>
	/// Counts a hunted bug in the total and in its colour's total (types 1 to 5: orange, blue,
	/// purple, red, green).
	/// </summary>
	public static void AddToTotalBugs(BugSpecies species)
	{
		stats[(int)Stat.totalBugsHunted]++;
		if (species.specieType >= 1 && species.specieType <= 5)
			stats[(int)Stat.totalOrangeBugsHunted + species.specieType - 1]++;
	}

	public static void SetLayerRecursively(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
			SetLayerRecursively(child.gameObject, layer);
	}

	/// <summary>
	/// The musicOn and sfxOn stats are 0 when on and -1 when off.
	/// </summary>
	public static void SetMusicAndSfx()
	{
		TurnMusic(stats[(int)Stat.musicOn] == 0);
		TurnSfx(stats[(int)Stat.sfxOn] == 0);
	}

	public static void TurnMusic(bool on)
	{
		stats[(int)Stat.musicOn] = on ? 0 : -1;
		GameObject musicManager = GameObject.Find("MusicManager");
		if (musicManager)
		{
			AudioSource music = (AudioSource)musicManager.GetComponent(typeof(AudioSource));
			if (!on)
				music.Stop();
			else if (!music.isPlaying)
			{
				music.volume = maxMusicVolume;
				music.Play();
			}
		}
		SaveStats();
	}

	public static void TurnSfx(bool on)
	{
		stats[(int)Stat.sfxOn] = on ? 0 : -1;
		SoundManager.muteSFX = !on;
		SaveStats();
	}

	/// <summary>
	/// The quality stat is 0 while undefined, 1 for Low and 2 for High.
	/// </summary>
	public virtual void ArbitraryQuality()
	{
		SetQuality(GUI_Control.quality == "High" ? 1 : 2);
	}

	void SetQuality(int quality)
	{
		stats[(int)Stat.quality] = quality;
		GUI_Control.quality = quality == 1 ? "Low" : "High";
		SaveStats();
	}

	/// <summary>
	/// First round only: counts frames for two real seconds; 25 or more per second chooses High.
	/// Then loads the monster and its bugs and leaves the quality screen for the game.
	/// </summary>
	public virtual IEnumerator CheckQuality()
	{
		int frames = 0;
		float timer = 0f;
		while (timer < 2f)
		{
			timer += RealTime.deltaTime;
			frames++;
			yield return null;
		}
		SetQuality(frames / timer >= 25f ? 2 : 1);
		SetLoadedMonster();
		((HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek))).SetBugs();
		GUI_Control guiControl = (GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control));
		guiControl.StartCoroutine(guiControl.RemoveQualityMenu());
	}

	// Nm1 to Nm5 set the strength of the monster's normal map, from none to full.
	public virtual void SetNm1() { SetNormalMap(0f); }
	public virtual void SetNm2() { SetNormalMap(0.25f); }
	public virtual void SetNm3() { SetNormalMap(0.5f); }
	public virtual void SetNm4() { SetNormalMap(0.75f); }
	public virtual void SetNm5() { SetNormalMap(1f); }

	void SetNormalMap(float strength)
	{
		monsterMtl.SetFloat("_BumpAmt", strength);
		monsterCustomMtl.SetFloat("_BumpAmt", strength);
	}

	/// <summary>
	/// Groups 1 to 3 are the skin colours, 4 the eyes; applyColor also puts the colour on the
	/// custom materials.
	/// </summary>
	public virtual void SetCustomColor(int colorGroup, Color toColor, bool applyColor)
	{
		if (colorGroup == 1)
			currentColor_1 = toColor;
		else if (colorGroup == 2)
			currentColor_2 = toColor;
		else if (colorGroup == 3)
			currentColor_3 = toColor;
		else
			currentEyeClr = toColor;
		if (!applyColor)
			return;
		if (colorGroup == 4)
			monsterEyeMtl.SetColor("_Color", toColor);
		else
		{
			monsterCustomMtl.SetColor("_Color" + colorGroup, toColor);
			monsterCustomEyelidsMtl.SetColor("_Color" + colorGroup, toColor);
		}
	}

	/// <summary>
	/// Makes monsters[loadedMonster - 1] the monster: its time limits and sounds, its saved
	/// colours, and, when the gameplay scene holds "__MonsterController", its look: materials
	/// (mesh "Monster_NN"), eyes, teeth, polyp hats and dynamics, accessories and skin.
	/// </summary>
	public virtual void SetLoadedMonster()
	{
		int monsterIndex = loadedMonster - 1;
		monster = monsters[monsterIndex];
		Statics.monsterAudioDef = monster.name;
		if (monster.timeLimit.z > 0)
		{
			Statics.greenLimit = monster.timeLimit.x;
			Statics.orangeLimit = monster.timeLimit.y;
			Statics.redLimit = monster.timeLimit.z;
		}
		currentColor_1 = CustomizationColors.customColors[customSavedColors_1_Ints[monsterIndex]].color;
		currentColor_2 = CustomizationColors.customColors_2[customSavedColors_2_Ints[monsterIndex]].color;
		currentColor_3 = CustomizationColors.customColors_3[customSavedColors_3_Ints[monsterIndex]].color;
		currentEyeClr = CustomizationColors.customColors_Eye[customSavedColors_Eyes_Ints[monsterIndex]].color;

		GameObject monsterControllerGo = GameObject.Find("__MonsterController");
		if (!monsterControllerGo)
			return;
		MonsterController monsterController = (MonsterController)monsterControllerGo.GetComponent(typeof(MonsterController));
		monsterController.currentMonsterDef = monster;
		monsterController.SetAnimations();
		StartCoroutine(monsterController.SetMonsterMtl(monsterMtl, monster.environment, "Monster_" + loadedMonster.ToString("00"), monster.tail, monster.eyesDef.Count));
		monsterController.SetMonsterEyelidMtl(monsterEyelidsMtl);
		monsterController.SetMonsterEyeMtl(monsterEyeMtl);
		monsterController.SetMonsterEyeStates(monster.eyesDef);
		monsterController.SetMonsterTeeth(monster.teethState);
		Mesh hatMesh = monster.polypHat ? ((MeshFilter)monster.polypHat.GetComponent(typeof(MeshFilter))).sharedMesh : null;
		monsterController.SetPolypHats(hatMesh, monster.polypsGrowth, (Material)Resources.Load(monster.polypHatMatName ?? string.Empty));
		StartCoroutine(monsterController.SetMonsterPolypDynamics(monster.polypDynamics, monster.headLocalOffset, monster.polypsGrowth));
		monsterController.CheckForAcsrs();
		monsterController.CheckForCustomSkin();
	}
}
