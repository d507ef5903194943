using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds bug objects from the loaded monster's bug prefab.
/// </summary>
public class BugsManager
{
	// Indexed by specieType: 1 to 5 the colours, 6 the joker, 7 to 10 the bombs. The storage links bugs of one tag.
	private static string[] tags = { "Bug", "OrangeBug", "BlueBug", "PurpleBug", "RedBug", "GreenBug", "JokerBug", "Bomb", "BigBomb", "LineBomb", "ColorBomb" };
	private static Color[] colors = { Color.white, new Color(1f, 0.5f, 0f, 1f), new Color(0f, 0f, 1f, 1f), new Color(0.5f, 0f, 0.5f, 1f), Color.red, Color.green, Color.white, Color.black, Color.black, new Color(0.5f, 0.5f, 0.5f, 1f), new Color(0.5f, 0.5f, 0.5f, 1f) };

	/// <summary>
	/// guiBug marks a bug made for the GUI; a bug for play starts unseen, with its wings folded.
	/// </summary>
	public static GameObject CreateBug(Vector3 position, BugSpecies species, bool guiBug)
	{
		UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
		MonsterDefinition monsterDef = uberManager.monsters[UberManager.loadedMonster - 1];
		if (!monsterDef.bugPrefab)
			return null;
		GameObject bugObj = (GameObject)Object.Instantiate(monsterDef.bugPrefab, position, Quaternion.identity);
		Bug bug = (Bug)bugObj.GetComponent(typeof(Bug));
		bug.SetParts();
		bug.mySpeciesDef = species;
		int type = species.specieType;
		if (type >= 0 && type < tags.Length)
		{
			bugObj.tag = tags[type];
			if (bug.body)
				bug.body.material.color = colors[type];
		}
		bug.bombRadius = bugObj.tag == "BigBomb" ? 2 : 1;
		bug.colorBombColor = Random.Range(1, 6);
		bug.isVisible = guiBug;
		bug.ConnectActivate(false);
		if (!guiBug)
			bug.WingsVisible(false);
		return bugObj;
	}
}
