using System;
using UnityEngine;

/// <summary>
/// A button of a GUI_Carousel; focused is set while it is the one in the centre.
/// </summary>
[Serializable]
public class GUI_CarouselBtn : MonoBehaviour
{
	public bool focused;
	GUI_Carousel carousel;

	/// <summary>
	/// While its carousel is engaged (moving, or just laid out), the button takes its look from its
	/// distance to the centre, up to one button width: scale and alpha from central to side; the
	/// button nearest the centre takes the focus.
	/// </summary>
	public virtual void Update()
	{
		if (!carousel)
			carousel = (GUI_Carousel)transform.parent.parent.GetComponent(typeof(GUI_Carousel));
		if (!carousel || !carousel.carouselEngaged)
			return;
		float away = Mathf.Clamp01(Mathf.Abs(carousel.transform.InverseTransformPoint(transform.position).x - carousel.centralBtnPos.x) / carousel.sideBtnsOffset);
		transform.localScale = Vector3.one * Mathf.Lerp(carousel.centralBtnScale, carousel.sideBtnsScale, away);
		UIWidget widget = (UIWidget)GetComponent(typeof(UIWidget));
		if (widget)
			widget.color.a = Mathf.Lerp(carousel.centralBtnAlpha, carousel.sideBtnsAlpha, away);
		if (!focused && away < 0.5f && carousel.orderedButtons.Contains(gameObject))
			carousel.FocusBtn(gameObject);
	}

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
