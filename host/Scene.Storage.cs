// The storage's parts that the scene sets beyond Scene.Round's: the grid of five columns (as the
// coin slots, row * 5 + column, and UberManager's five caught columns count them), the item
// sprites of the sprite manager prefabs (one per consumable item) that slots and item buttons
// show, and the disco's row of gained items, built from the storage item prefab.
using UnityEngine;

public static partial class Scene
{
	static void FillStorage_Grid(GUI_Control gc, GameObject c, GameObject panel)
	{
		gc.guiBugsInRow = 5;
		foreach (string res in new[] { "SpriteManager_HD", "SpriteManager_SD" })
		{
			MySpriteManager sm = C<MySpriteManager>((GameObject)Resources.Load(res));
			sm.sprites = new Sprite[ConsumableDefs().Count];
			for (int i = 0; i < sm.sprites.Length; i++) sm.sprites[i] = new Sprite { name = "item_" + i, texture = new Texture2D(2, 2) };
		}
		GameObject item = EngineLoop.Prefab("StorageItem");
		CoinParts(item, "-ItemSprite");
		Tween<TweenScale>(item).from = Vector3.zero;
		GUI_DiscoItemsSpawner ds = C<GUI_DiscoItemsSpawner>(gc.discoStuff);
		ds.spawner = Obj(gc.discoStuff, "Items").transform;
		ds.guiItemPrefab = item;
	}
}
