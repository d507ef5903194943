using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One bug, hidden on the monster in play or shown in the GUI (hidden row, storage grid, finish
/// screen). Its parts are children of the bug prefab, found by name: "Body" (the renderer that
/// fades), "Wings", "Eyes", "Particles", "BugsConnection" (the storage chain link) and
/// "Indicator" (the caught/escaped mark of the hidden row).
/// </summary>
[Serializable]
public class Bug : MonoBehaviour
{
	public BugSpecies mySpeciesDef;
	public Vector2 myPlaceInGrid;
	public Transform myTransformer;
	public int bombRadius = 1;
	public int colorBombColor;
	public bool collected;
	public bool connectActivated;
	public bool isVisible;
	public GameObject bugsConnection;
	public GameObject wings;
	public GameObject indicator;
	public ParticleSystem particles;
	public Renderer body;
	public Transform eyes;

	/// <summary>
	/// Looks the parts up on this very object, so a clone never points into its prefab.
	/// </summary>
	public virtual void SetParts()
	{
		bugsConnection = Part("BugsConnection");
		wings = Part("Wings");
		indicator = Part("Indicator");
		GameObject part = Part("Particles");
		particles = part ? (ParticleSystem)part.GetComponent(typeof(ParticleSystem)) : null;
		part = Part("Body");
		body = part ? part.renderer : null;
		part = Part("Eyes");
		eyes = part ? part.transform : null;
	}

	private GameObject Part(string partName)
	{
		Transform part = transform.Find(partName);
		return part ? part.gameObject : null;
	}

	public virtual void Update()
	{
		// Bugs face UberManager.bugsLookAt: the camera in play, a spot in front of the GUI in menus.
		if (UberManager.bugsLookAt && !collected && UberManager.bugsLookAt.position != transform.position)
			transform.rotation = Quaternion.LookRotation(UberManager.bugsLookAt.position - transform.position);
	}

	public virtual void WingsVisible(bool visible)
	{
		if (wings)
			wings.SetActive(visible);
	}

	public virtual void SetParticles(float size)
	{
		if (particles)
			particles.transform.localScale = Vector3.one * size;
	}

	public virtual void AwardedBugParticles()
	{
		if (particles)
			particles.Play();
	}

	/// <summary>
	/// The collect burst is let go of the bug, so it plays on after the bug is destroyed.
	/// </summary>
	public virtual void DoEffects()
	{
		if (!particles)
			return;
		particles.transform.parent = null;
		particles.Play();
		Destroy(particles.gameObject, 2f);
		particles = null;
	}

	public virtual void SetAsGuiBug()
	{
		isVisible = true;
	}

	public virtual void GuiIndicatorBug(bool on)
	{
		if (indicator)
			indicator.SetActive(on);
	}

	public virtual void ConnectActivate(bool on)
	{
		ConnectActivate(on, null, 0f);
	}

	/// <summary>
	/// A bug linked into a storage chain shows its link piece, turned by direction degrees toward
	/// fromBug, the bug linked before it.
	/// </summary>
	public virtual void ConnectActivate(bool on, GameObject fromBug, float direction)
	{
		connectActivated = on;
		if (!bugsConnection)
			return;
		bugsConnection.SetActive(on && fromBug != null);
		bugsConnection.transform.localEulerAngles = new Vector3(0f, 0f, direction);
	}

	/// <summary>
	/// A bomb queued for the next explosion wave blinks while it waits.
	/// </summary>
	public virtual void Scheduled()
	{
		StartCoroutine(Blink());
	}

	public virtual void BombExplode()
	{
		GuiControl().StorageBombExplode(gameObject, bombRadius);
	}

	public virtual void LineBombExplode()
	{
		GuiControl().StorageLineBombExplode(gameObject);
	}

	public virtual void ColorBombExplode()
	{
		GuiControl().ColorBombExplode(gameObject);
	}

	private GUI_Control GuiControl()
	{
		return (GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control));
	}

	public virtual void Requeue(int renderQueue)
	{
		if (body)
			body.material.renderQueue = renderQueue;
	}

	/// <summary>
	/// Draws the bug above the GUI's transparent queue, depth steps higher.
	/// </summary>
	public virtual void SetSpriteDepth(int depth)
	{
		Requeue(3100 + depth);
	}

	public virtual void Transparent(float alpha)
	{
		if (!body)
			return;
		Color color = body.material.color;
		color.a = alpha;
		body.material.color = color;
	}

	/// <summary>
	/// direction 1 fades in from clear, -1 fades out; speed is alpha per second of real time.
	/// shrink also scales the bug down with its alpha.
	/// </summary>
	public virtual IEnumerator Fade(int direction, float speed, bool shrink)
	{
		float alpha = direction > 0 ? 0f : (body ? body.material.color.a : 1f);
		Vector3 scale = transform.localScale;
		while (direction > 0 ? alpha < 1f : alpha > 0f)
		{
			alpha = float.IsInfinity(speed) ? (direction > 0 ? 1f : 0f) : Mathf.Clamp(alpha + direction * speed * RealTime.deltaTime, 0f, 1f);
			Transparent(alpha);
			if (shrink)
				transform.localScale = scale * alpha;
			yield return null;
		}
	}

	public virtual IEnumerator Blink()
	{
		return Eyes(new float[] { 0f, 0f }, new float[] { 0.1f, 1f });
	}

	public virtual IEnumerator LookLeft()
	{
		return Eyes(new float[] { -30f, -30f, 0f }, new float[] { 1f, 1f, 1f });
	}

	public virtual IEnumerator LookRight()
	{
		return Eyes(new float[] { 30f, 30f, 0f }, new float[] { 1f, 1f, 1f });
	}

	public virtual IEnumerator LookLeftRight()
	{
		return Eyes(new float[] { -30f, 30f, 0f }, new float[] { 1f, 1f, 1f });
	}

	/// <summary>
	/// Turns the eyes to each yaw in turn, with the eyes' height scaled to the matching entry,
	/// each step taking a sixth of a second.
	/// </summary>
	private IEnumerator Eyes(float[] yaws, float[] heights)
	{
		for (int i = 0; i < yaws.Length && eyes; i++)
		{
			Quaternion fromRot = eyes.localRotation;
			Vector3 fromScale = eyes.localScale;
			Quaternion toRot = Quaternion.Euler(0f, yaws[i], 0f);
			Vector3 toScale = new Vector3(fromScale.x, heights[i], fromScale.z);
			for (float lerp = 0f; lerp < 1f && eyes; lerp += RealTime.deltaTime * 6f)
			{
				eyes.localRotation = Quaternion.Slerp(fromRot, toRot, lerp);
				eyes.localScale = Vector3.Lerp(fromScale, toScale, lerp);
				yield return null;
			}
			if (eyes)
			{
				eyes.localRotation = toRot;
				eyes.localScale = toScale;
			}
		}
	}
}
