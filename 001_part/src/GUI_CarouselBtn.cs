using System;
using UnityEngine;

/// <summary>
/// A button of a GUI_Carousel; focused is set while it is the one in the centre.
/// </summary>
[Serializable]
public class GUI_CarouselBtn : MonoBehaviour
{
	public bool focused;

	/// <summary>
	/// The button's widget takes the given draw order and each level of its children draws one
	/// above its parent, so the centre button and everything on it cover the side buttons.
	/// </summary>
	public virtual void Reorder(int order)
	{
		Reorder(transform, order);
	}

	void Reorder(Transform level, int order)
	{
		UIWidget widget = (UIWidget)level.GetComponent(typeof(UIWidget));
		if (widget)
			widget.depth = order;
		for (int i = 0; i < level.childCount; i++)
			Reorder(level.GetChild(i), order + 1);
	}
}
