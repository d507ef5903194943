using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class MonsterController
{
	// Whether the press that began on an eye poked it, so its release does not unpoke it again.
	private bool pokedOnPress;

	// Found on load, before the scene's OnLevelWasLoaded may set the monster up.
	public virtual void Awake()
	{
		GetVars();
	}

	/// <summary>
	/// Finds the objects the controller works with: the GUI on "UI Root", the round on
	/// "__Gameplay", the Animation on the monster, the behaviour and audio beside this one.
	/// </summary>
	public virtual void GetVars()
	{
		GameObject uiRoot = GameObject.Find("UI Root");
		guiControl = (GUI_Control)uiRoot.GetComponent(typeof(GUI_Control));
		inputController = (InputController)uiRoot.GetComponent(typeof(InputController));
		hideAndSeek = (HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek));
		monsterAnimation = (Animation)monster.GetComponent(typeof(Animation));
		monsterBehaviour = (MonsterBehaviour)gameObject.GetComponent(typeof(MonsterBehaviour));
	}

	private static void SetUpNodes(List<Transform> nodes, List<Node> nodeScripts)
	{
		nodeScripts.Clear();
		foreach (Transform node in nodes)
		{
			Node nodeScript = (Node)node.GetComponent(typeof(Node));
			if (nodeScript)
				nodeScript.SetOriginalPos();
			nodeScripts.Add(nodeScript);
		}
	}

	public virtual void SetupMouth()
	{
		SetUpNodes(lipsNodes, lipsNodeScripts);
		lipNodesCount = lipsNodes.Count;
		Statics.mouthClosed = true;
	}

	/// <summary>
	/// Numbers the eyes in list order (InputController finds them by that index) and links their
	/// eyelid stretchers; their eyelid meshes get the eyelid material later.
	/// </summary>
	public virtual void SetupEyes()
	{
		monsterEyelidMeshes.Clear();
		for (int i = 0; i < eyeScripts.Count; i++)
		{
			eyeScripts[i].myIndex = i;
			eyeScripts[i].SetVars();
			if (eyeScripts[i].eyelidMeshes != null)
				monsterEyelidMeshes.AddRange(eyeScripts[i].eyelidMeshes);
		}
		SetUpNodes(eyeNodes, eyeNodeScripts);
		eyeNodesCount = eyeNodes.Count;
	}

	public virtual void SetupJaw()
	{
		jawTgtFollow = jawHeadNormal;
		jawTgtVelocity = Vector3.zero;
	}

	public virtual void SetupPolyps()
	{
		SetUpNodes(polyps, polypNodeScripts);
		if (dynamicPolyp)
			defaultPolypForce = dynamicPolyp.m_Gravity;
	}

	public virtual void SetupFeet()
	{
		SetUpNodes(toes, toeNodeScripts);
	}

	/// <summary>
	/// Builds the four laughs from the loaded monster's laughing clips (smallest first) with their
	/// pitches, and the sounds named after Statics.monsterAudioDef; nothing before
	/// UberManager.SetLoadedMonster has given the monster (it calls this again then).
	/// </summary>
	public virtual void SetAnimations()
	{
		AnimationClip[] clips = currentMonsterDef != null ? currentMonsterDef.laughingAnimations : null;
		if (clips == null || clips.Length < 4)
			return;
		laugh_S = new LaughingAnimation(clips[0], SoundManager.Load(Statics.monsterAudioDef + "_Laugh_S"), currentMonsterDef.laughSpitch);
		laugh_M = new LaughingAnimation(clips[1], SoundManager.Load(Statics.monsterAudioDef + "_Laugh_M"), currentMonsterDef.laughMpitch);
		laugh_L = new LaughingAnimation(clips[2], SoundManager.Load(Statics.monsterAudioDef + "_Laugh_L"), currentMonsterDef.laughLpitch);
		laugh_XL = new LaughingAnimation(clips[3], SoundManager.Load(Statics.monsterAudioDef + "_Laugh_XL"), currentMonsterDef.laughXLpitch);
		// The laughs differ per monster, so their clips are added to the shared rig's Animation.
		for (int i = 0; i < 4; i++)
			if (clips[i])
				monsterAnimation.AddClip(clips[i], clips[i].name);
	}

	/// <summary>
	/// Starts the startup clips a frame after Reset, then gives back the control that Reset and
	/// InputController.SetVars took; the monster is ready from then on.
	/// </summary>
	public virtual IEnumerator SetStartupAnimations()
	{
		yield return null;
		if (startupAnimations != null)
			foreach (AnimationClip clip in startupAnimations)
				if (clip)
					monsterAnimation.Play(clip.name);
		Statics.canControl += 1;
		inputController.InputReady();
		monsterReady = true;
	}

	/// <summary>
	/// The idle monster blinks now and then, up to eyeBlinkRandomMax times in a row, while no
	/// behaviour or full animation holds it.
	/// </summary>
	public virtual IEnumerator RandomBehaviour(float pause)
	{
		while (true)
		{
			yield return new WaitForSeconds(pause);
			if (Statics.pauseBehaviours || Statics.playingFullAnimation || Statics.blinking)
				continue;
			int blinks = UnityEngine.Random.Range(1, Mathf.Max(1, eyeBlinkRandomMax) + 1);
			foreach (Eye eye in eyeScripts)
				if (eye.gameObject.activeInHierarchy)
					StartCoroutine(eye.Blink(blinks, Speed(blinkingSpeed)));
		}
	}

	/// <summary>
	/// The pupils drift: every little while Statics.eyeNoiseRot takes a new offset between
	/// eyeNoiseRotMin and eyeNoiseRotMax.
	/// </summary>
	public virtual IEnumerator EyeNoise()
	{
		while (true)
		{
			Statics.eyeNoiseRot = new Vector3(UnityEngine.Random.Range(eyeNoiseRotMin.x, eyeNoiseRotMax.x), UnityEngine.Random.Range(eyeNoiseRotMin.y, eyeNoiseRotMax.y), 0f);
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 1.5f));
		}
	}

	private static float Speed(float speed)
	{
		return speed > 0f ? speed : 5f;
	}

	/// <summary>
	/// A press on a hiding place looks for its bug (HideAndSeek.BugTapped); a press on an open eye
	/// pokes it shut (and shows its hint); a press on the mouth shows the mouth hint.
	/// </summary>
	public virtual void Clicked(GameObject clicked)
	{
		bool mainView = !Statics.headSearchMode && !Statics.feetSearchMode;
		if (clicked.GetComponent(typeof(HidingPlace)))
			hideAndSeek.BugTapped(clicked);
		else if (clicked.layer == (int)Layers.Eyes)
		{
			Eye eye = (Eye)clicked.GetComponent(typeof(Eye));
			pokedOnPress = eye && !eye.eyePoked;
			if (pokedOnPress)
			{
				eye.PokeEye(Speed(blinkingSpeed));
				if (mainView)
					guiControl.SwitchGuiViewToEye(eye.myIndex);
			}
		}
		else if (clicked.layer == (int)Layers.Mouth && mainView)
			guiControl.SwitchGuiViewToMouth();
	}

	/// <summary>
	/// Moves what the finger holds: lips (the neighbours within lipsInfluence follow, weighted by
	/// lipsCurve), a poked eye's lid, a polyp or a toe.
	/// </summary>
	public virtual void DragNode(GameObject dragged, int index, Vector3 originalNodePos, Vector3 toPos, float dragMagnitude, Vector2 screenDrag)
	{
		if (index < 0)
			return;
		Statics.dragging = true;
		lastDragDistance = dragMagnitude;
		if (dragged.layer == (int)Layers.Mouth)
		{
			int count = lipsNodeScripts.Count;
			for (int offset = -lipsInfluence; offset <= lipsInfluence && count > 0; offset++)
			{
				Node lip = lipsNodeScripts[((index + offset) % count + count) % count];
				float share = 1f - Mathf.Abs(offset) / (lipsInfluence + 1f);
				if (lip)
					lip.MoveNode(toPos, lipsCurve != null ? lipsCurve.Evaluate(share) : share, mouthNodeRotAmt);
			}
		}
		else if (dragged.layer == (int)Layers.Eyes && index < eyeScripts.Count)
			eyeScripts[index].MoveEyelids(toPos, 1f, eyelidNodeRotAmt, screenDrag);
		else if (dragged.layer == (int)Layers.Polyps && index < polypNodeScripts.Count && polypNodeScripts[index])
			polypNodeScripts[index].MoveNode(toPos, 1f, 1f);
		else if (dragged.layer == (int)Layers.Toes && index < toeNodeScripts.Count && toeNodeScripts[index])
			toeNodeScripts[index].MoveNode(toPos, 1f, toeNodeRotAmt);
	}

	/// <summary>
	/// Lets go: dragged lips, polyps and toes spring back, a stretched eyelid springs back, a tap
	/// on a poked eye opens it again, and a raised limb sinks back (a tap only nudges it).
	/// </summary>
	public virtual void ReleaseNode(GameObject released, bool dragging, float dragMagnitude)
	{
		Statics.dragging = false;
		bool mainView = !Statics.headSearchMode && !Statics.feetSearchMode;
		if (released.layer == (int)Layers.Mouth || released.layer == (int)Layers.MouthCloser)
		{
			foreach (Node lip in lipsNodeScripts)
				if (lip)
					StartCoroutine(lip.ReleaseEyeStretch(Speed(mouthSpringSpeed)));
			if (mainView)
				guiControl.SwitchGuiViewToMain();
		}
		else if (released.layer == (int)Layers.Eyes)
		{
			Eye eye = (Eye)released.GetComponent(typeof(Eye));
			if (!eye)
				return;
			if (dragging)
				eye.ReleaseEyeStretch(Speed(eyeSpringSpeed));
			else if (!pokedOnPress && eye.eyePoked)
			{
				eye.PokeEye(Speed(blinkingSpeed));
				if (mainView && Statics.pokedEyes == 0)
					guiControl.SwitchGuiViewToMain();
			}
		}
		else if (released.layer == (int)Layers.Polyps || released.layer == (int)Layers.Toes)
		{
			Node node = (Node)released.GetComponent(typeof(Node));
			if (node)
				StartCoroutine(node.ReleaseEyeStretch(Speed(released.layer == (int)Layers.Polyps ? polypSpringSpeed : toeSpringSpeed)));
		}
		else if (released.layer == (int)Layers.AnimNode)
		{
			AnimatedNode aNode = (AnimatedNode)released.GetComponent(typeof(AnimatedNode));
			Statics.animatingNode = false;
			if (aNode)
				StartCoroutine(dragging ? ReleaseAnimatedNode(aNode) : NudgeAnimatedNode(aNode, 1f));
		}
	}

	/// <summary>
	/// A limb raised past its search point stays up two seconds so its hiding places can be
	/// tapped, then sinks back; grabbing any limb meanwhile takes over.
	/// </summary>
	public virtual IEnumerator ReleaseAnimatedNode(AnimatedNode aNode)
	{
		float hold = Statics.animNodeSearch ? 2f : 0f;
		while (hold > 0f && !Statics.animatingNode)
		{
			hold -= Time.deltaTime;
			yield return null;
		}
		AnimationState state = aNode.myAnimation ? monsterAnimation[aNode.myAnimation.name] : null;
		while (state != null && state.enabled && !Statics.animatingNode)
		{
			state.normalizedTime = Mathf.Max(0f, state.normalizedTime - Time.deltaTime * 2f);
			// Down again: the clip stops, or it would play on and raise the limb by itself.
			if (state.normalizedTime <= 0f)
				monsterAnimation.Stop(aNode.myAnimation.name);
			yield return null;
		}
		if (Statics.animatingNode)
			yield break;
		Statics.animNodeSearch = false;
		Statics.animNodeBeganSearch = false;
		Statics.pauseBehaviours = false;
		hideAndSeek.activeAnimPlaces = new List<GameObject>();
		monsterBehaviour.SetBehaviour("DefaultBhv");
		if (!Statics.headSearchMode && !Statics.feetSearchMode)
			guiControl.SwitchGuiViewToMain();
	}

	/// <summary>
	/// Each laugh in a row of tickles is bigger: small, medium, large, then extra large, after
	/// which the row starts over. A tap on the face (layer 13) cuts a laugh short.
	/// </summary>
	public virtual void DoLaugh()
	{
		if (Statics.playingLaughAnimation || laugh_S == null)
			return;
		laughCount += 1;
		LaughingAnimation laugh = laughCount < 2 ? laugh_S : laughCount < 3 ? laugh_M : laughCount < 4 ? laugh_L : laugh_XL;
		if (laughCount >= 4)
			laughCount = 0;
		StartCoroutine(PlayLaugh(laugh));
	}

	private IEnumerator PlayLaugh(LaughingAnimation laugh)
	{
		Statics.playingLaughAnimation = true;
		Statics.pauseBehaviours = true;
		Statics.stopFullAnimation = false;
		if (laugh.laughAudio)
			SoundManager.PlaySFX(laugh.laughAudio, 1f, laugh.laughPitch);
		if (laugh.laughAnim)
		{
			laughLastPlayed = laugh.laughAnim.name;
			monsterAnimation.Play(laughLastPlayed);
			yield return StartCoroutine(WhilePlaying(laughLastPlayed));
		}
		Statics.playingLaughAnimation = false;
		Statics.pauseBehaviours = false;
	}

	// Waits while clipName plays, at most five seconds, or until stopFullAnimation is set.
	private IEnumerator WhilePlaying(string clipName)
	{
		float timer = 5f;
		while (timer > 0f && monsterAnimation.IsPlaying(clipName) && !Statics.stopFullAnimation)
		{
			timer -= Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// At the end of a round: eyes open, camera back to default, then the finish clip.
	/// </summary>
	public virtual IEnumerator PlayFinishAnimation()
	{
		Statics.pauseBehaviours = true;
		OpenPokedEyes();
		yield return StartCoroutine(SetCamToDefault());
		if (finishAnimation)
		{
			Statics.playingFullAnimation = true;
			Statics.stopFullAnimation = false;
			monsterAnimation.Play(finishAnimation.name);
			yield return StartCoroutine(WhilePlaying(finishAnimation.name));
			Statics.playingFullAnimation = false;
		}
	}

	public virtual void OpenPokedEyes()
	{
		foreach (Eye eye in eyeScripts)
			if (eye.eyePoked)
				eye.PokeEye(Speed(blinkingSpeed));
	}

	/// <summary>
	/// Points the eyes at target; without one they go back to eyeTgt.
	/// </summary>
	public virtual void SetEyesTo(Transform target)
	{
		Statics.eyeTgt = target ? target : eyeTgt;
	}

	private static void EnableColliders(IEnumerable<Transform> parts, bool enable)
	{
		foreach (Transform part in parts)
			if (part && part.collider)
				part.collider.enabled = enable;
	}

	public virtual void EnableHandsColliders(bool enable) { EnableColliders(handColliders, enable); }
	public virtual void EnableLipsColliders(bool enable) { EnableColliders(lipsNodes, enable); }
	public virtual void EnablePolypColliders(bool enable) { EnableColliders(polyps, enable); }
	public virtual void EnableMouthCavityColliders(bool enable) { EnableColliders(mouthCavityColliders, enable); }
	public virtual void EnableFeetColliders(bool enable) { EnableColliders(toes, enable); }
	public virtual void EnableBodyColliders(bool enable) { EnableColliders(bodyColliders, enable); }
	public virtual void EnableFeetSearchs(bool enable) { EnableColliders(feetSearchs, enable); }
	public virtual void EnableBellyCollider(bool enable) { EnableColliders(new Transform[] { belly }, enable); }

	public virtual void EnableEyesColliders(bool enable)
	{
		foreach (Eye eye in eyeScripts)
			EnableColliders(new Transform[] { eye.transform }, enable);
	}

	/// <summary>
	/// Leaves only the given colliders touchable (or untouchable, with enable false): every other
	/// part of the monster is switched the other way.
	/// </summary>
	public virtual void IsolateColliders(List<Transform> keep, bool enable)
	{
		EnableHandsColliders(!enable);
		EnableEyesColliders(!enable);
		EnableLipsColliders(!enable);
		EnablePolypColliders(!enable);
		EnableMouthCavityColliders(!enable);
		EnableFeetColliders(!enable);
		EnableBodyColliders(!enable);
		EnableBellyCollider(!enable);
		EnableColliders(keep, enable);
	}

	/// <summary>
	/// Ends x-ray: the x-ray markers go and the monster gets its normal (or custom) skin back.
	/// </summary>
	public virtual void StopXray()
	{
		if (!Statics.xRayTrue)
			return;
		Statics.xRayTrue = false;
		if (Statics.usingCustomSkin)
			SetCustomMtlTexture(null, true);
		else
			ApplyProperMtls();
		guiControl.HideXrayBugs();
	}
}
