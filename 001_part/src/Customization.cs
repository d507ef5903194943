using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colour of one of the four colour tables (colorGroup 1, 2, 3, or 4 for the eyes); colorIndex is
/// its place in that table.
/// </summary>
[Serializable]
public class CustomColor
{
	public int colorIndex;
	public int colorGroup;
	public Color color;
	public int coinPrice;
	public int gemPrice;
	public int fvCoinPrice;
	public bool isBought;

	public CustomColor(int colorGroup, int colorIndex, Color color, int coinPrice, int gemPrice, int fvCoinPrice)
	{
		this.colorGroup = colorGroup;
		this.colorIndex = colorIndex;
		this.color = color;
		this.coinPrice = coinPrice;
		this.gemPrice = gemPrice;
		this.fvCoinPrice = fvCoinPrice;
	}
}

/// <summary>
/// An accessory for one slot. pfabName names a prefab in AccessoriesPfabs (head, hands, eyes);
/// objectPath names an object under the monster (front, feet) or under its lips stretcher (mouth)
/// that wears materialName. Empty strings mean none.
/// </summary>
[Serializable]
public class CustomAcsr
{
	public int acsrIndex;
	public string name;
	public AcsrType place;
	public string pfabName;
	public string objectPath;
	public string materialName;
	public Modifier modifier;
	public float modParameter;
	public int coinPrice;
	public int gemPrice;
	public int fvCoinPrice;
	public bool isBought;

	public CustomAcsr(string name, AcsrType place, string pfabName, string objectPath, string materialName, int coinPrice, int gemPrice, int fvCoinPrice, Modifier modifier = Modifier.None, float modParameter = 0f)
	{
		this.name = name;
		this.place = place;
		this.pfabName = pfabName;
		this.objectPath = objectPath;
		this.materialName = materialName;
		this.coinPrice = coinPrice;
		this.gemPrice = gemPrice;
		this.fvCoinPrice = fvCoinPrice;
		this.modifier = modifier;
		this.modParameter = modParameter;
	}
}

/// <summary>
/// A consumable item of the item store: buying it adds amount to the owned count of itemIndex.
/// </summary>
[Serializable]
public class SpecialItemDef
{
	public int itemIndex;
	public string name;
	public int amount;
	public int itemPriceCoins;
	public int itemPriceGems;
	public int itemFvCoinPrice;

	public SpecialItemDef(int itemIndex, string name, int amount, int itemPriceCoins, int itemPriceGems, int itemFvCoinPrice)
	{
		this.itemIndex = itemIndex;
		this.name = name;
		this.amount = amount;
		this.itemPriceCoins = itemPriceCoins;
		this.itemPriceGems = itemPriceGems;
		this.itemFvCoinPrice = itemFvCoinPrice;
	}
}

/// <summary>
/// The skins of the skin carousel. Skin 0 is the monster's own look (the carousel names it after
/// the loaded monster) and costs nothing.
/// </summary>
public static class CustomizationSkins
{
	public static List<CustomSkin> customSkins = new List<CustomSkin>
	{
		new CustomSkin { skinIndex = 0, skin = string.Empty },
		new CustomSkin { skinIndex = 1, skin = "skin_Stripes", coinPrice = 500, gemPrice = 5 },
		new CustomSkin { skinIndex = 2, skin = "skin_Dots", coinPrice = 800, gemPrice = 8, fvCoinPrice = 800 },
		new CustomSkin { skinIndex = 3, skin = "skin_Scales", coinPrice = 1200, gemPrice = 12 },
	};
}

/// <summary>
/// The colour tables of the three skin colours and the eyes; colour 0 of each is free.
/// </summary>
public static class CustomizationColors
{
	public static List<CustomColor> customColors = Table(1);
	public static List<CustomColor> customColors_2 = Table(2);
	public static List<CustomColor> customColors_3 = Table(3);
	public static List<CustomColor> customColors_Eye = Table(4);

	static List<CustomColor> Table(int group)
	{
		Color[] palette = { Color.white, Color.red, Color.green, new Color(0f, 0f, 1f, 1f), Color.yellow, new Color(1f, 0f, 1f, 1f) };
		List<CustomColor> table = new List<CustomColor>();
		for (int i = 0; i < palette.Length; i++)
			table.Add(new CustomColor(group, i, palette[i], i * 100, i, i % 2 == 0 ? i * 100 : 0));
		return table;
	}
}

/// <summary>
/// Every accessory, indexed by acsrIndex; the first eight are the free "none" of each slot in
/// AcsrType order, so slot n of a new monster holds accessory n. The per-slot lists feed the
/// accessory carousels.
/// </summary>
public static class CustomizationAccessories
{
	public static List<CustomAcsr> customAcsrs = Numbered(new List<CustomAcsr>
	{
		new CustomAcsr("NoHands", AcsrType.Hands, "", "", "", 0, 0, 0),
		new CustomAcsr("NoFeet", AcsrType.Feet, "", "", "", 0, 0, 0),
		new CustomAcsr("NoFront", AcsrType.Front, "", "", "", 0, 0, 0),
		new CustomAcsr("NoBack", AcsrType.Back, "", "", "", 0, 0, 0),
		new CustomAcsr("NoHead", AcsrType.Head, "", "", "", 0, 0, 0),
		new CustomAcsr("NoEyes", AcsrType.Eyes, "", "", "", 0, 0, 0),
		new CustomAcsr("NoMouth", AcsrType.Mouth, "", "", "", 0, 0, 0),
		new CustomAcsr("NoPolyps", AcsrType.Polyps, "", "", "", 0, 0, 0),
		new CustomAcsr("Gloves", AcsrType.Hands, "Acsr_Gloves", "", "", 300, 3, 300, Modifier.ArmsScale, 0.5f),
		new CustomAcsr("Boots", AcsrType.Feet, "", "Root/FeetAcsr", "Boots", 300, 3, 0),
		new CustomAcsr("Tie", AcsrType.Front, "", "Root/Bn_Belly/Tie", "Tie", 200, 2, 200),
		new CustomAcsr("Hat", AcsrType.Head, "Acsr_Hat", "", "", 300, 3, 300),
		new CustomAcsr("Glasses", AcsrType.Eyes, "Acsr_Glasses", "", "", 200, 2, 0),
		new CustomAcsr("Moustache", AcsrType.Mouth, "", "Moustache", "Moustache", 200, 2, 200),
	});
	public static List<CustomAcsr> acsrsHands = customAcsrs.FindAll(a => a.place == AcsrType.Hands);
	public static List<CustomAcsr> acsrsFeet = customAcsrs.FindAll(a => a.place == AcsrType.Feet);
	public static List<CustomAcsr> acsrsFront = customAcsrs.FindAll(a => a.place == AcsrType.Front);
	public static List<CustomAcsr> acsrsBack = customAcsrs.FindAll(a => a.place == AcsrType.Back);
	public static List<CustomAcsr> acsrsHead = customAcsrs.FindAll(a => a.place == AcsrType.Head);
	public static List<CustomAcsr> acsrsEyes = customAcsrs.FindAll(a => a.place == AcsrType.Eyes);
	public static List<CustomAcsr> acsrsMouth = customAcsrs.FindAll(a => a.place == AcsrType.Mouth);
	public static List<CustomAcsr> acsrsPolyps = customAcsrs.FindAll(a => a.place == AcsrType.Polyps);

	static List<CustomAcsr> Numbered(List<CustomAcsr> acsrs)
	{
		for (int i = 0; i < acsrs.Count; i++)
			acsrs[i].acsrIndex = i;
		return acsrs;
	}

	/// <summary>
	/// A monster's saved accessories are one string of accessory indexes, one per slot, joined by
	/// commas (UberManager.customSavedAcsrs_Strings, monster is loadedMonster - 1).
	/// </summary>
	public static int ReadSavedAcsrsAt(int monster, int slot)
	{
		return int.Parse(UberManager.customSavedAcsrs_Strings[monster].Split(',')[slot]);
	}

	public static void SetSavedAcsrsAt(int monster, int slot, int acsrIndex)
	{
		string[] slots = UberManager.customSavedAcsrs_Strings[monster].Split(',');
		slots[slot] = acsrIndex.ToString();
		UberManager.customSavedAcsrs_Strings[monster] = string.Join(",", slots);
	}
}
