// The levels' own objects: the main camera and the lights in every level, and in the play level
// (2) the monster rig with its bones, meshes, colliders and hiding places, "__Gameplay",
// "__MonsterController", the input planes and limiters, and the monsters' definitions that the
// scene gives "__UberManager". Blank placeholder art only; the camera looks along +z at the
// monster from 10 units in front of it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
	static void Level(int level)
	{
		GameObject cam = Root("_Camera_Main", typeof(Camera), typeof(CameraControl));
		if (cam != null)
		{
			cam.tag = "MainCamera";
			At(cam, 0f, 1f, -10f);
			Obj(cam, "-prt_snow", typeof(ParticleSystem));
			Obj(cam, "-VelverexLogoParent"); // the logo Photoshooter shows in the picture
			FrozenCorners(cam);
		}
		GameObject lights = Root("_Lights");
		if (lights != null)
		{
			Light main = C<Light>(Obj(lights, "Light_Main"));
			main.intensity = 0.6f;
			UberManager um = (UberManager)Find("__UberManager", typeof(UberManager));
			if (um != null) { um.mainLight = main; um.mainLightDefaultIntensity = main.intensity; }
		}
		if (level == 2) PlayLevel();
	}

	// A component on a root object being built or already in the scene.
	static Component Find(string name, Type t)
	{
		GameObject go = made.Find(g => g.name == name) ?? GameObject.Find(name);
		return go == null ? null : go.GetComponent(t);
	}

	// The item store's consumables.
	static List<SpecialItemDef> ConsumableDefs()
	{
		return Find("__UberManager", typeof(UberManager)).transform.Find("ConsumableItemsManager").GetComponent<ConsumableItems>().consumableItems;
	}

	// The scene's data on "__UberManager": materials and the six monsters.
	static void UberData(UberManager um)
	{
		foreach (string f in new[] { "monsterMtl", "monsterEyelidsMtl", "monsterEyeMtl", "monsterCustomMtl", "monsterCustomEyelidsMtl" })
			typeof(UberManager).GetField(f).SetValue(um, new Material(Shader.Find("Monster")) { name = f });
		GameObject bug = EngineLoop.Prefab("Bug");
		foreach (string part in new[] { "Body", "Wings", "Indicator", "Eyes", "BugsConnection" }) Obj(bug, part, typeof(MeshRenderer));
		Obj(bug, "Particles", typeof(ParticleSystem));
		C<Bug>(bug);
		C<SphereCollider>(bug).radius = 0.2f;
		bug.layer = (int)Layers.Bugs;
		um.monsters.Clear();
		for (int n = 1; n <= 6; n++)
		{
			List<EyesDef> eyes = new List<EyesDef>();
			foreach (string side in n == 3 ? new[] { "C" } : new[] { "L", "R" })
				eyes.Add(new EyesDef { eyeSide = side, eyeState = new EyeState(new Vector4(10f, -10f, 0f, 0f), true, true) });
			um.monsters.Add(new MonsterDefinition
			{
				name = n == 1 ? "Neeko" : "Monster_" + n.ToString("00"),
				irisColor = Color.green, eyesDef = eyes,
				teethState = new TeethState { upper_1 = true, upper_2 = true, lower_1 = true, lower_2 = true, fangs = n % 2 == 0 },
				tail = n > 3, bugPrefab = bug, timeLimit = new Vector3(30f, 45f, 60f), polypBugsJumps = 2,
				environment = "Default",
				laughingAnimations = Clips("Laugh_S", "Laugh_M", "Laugh_L", "Laugh_XL"),
				polypDynamics = new PolypDynamics { m_Stiffness = 0.1f, m_Gravity = new Vector3(0f, -0.01f, 0f) },
				headLocalOffset = new Vector3(0f, 2.5f, 0f), polypHatMatName = ""
			});
		}
	}

	static AnimationClip[] Clips(params string[] names)
	{
		return Array.ConvertAll(names, n => new AnimationClip { name = n, length = 1.5f });
	}

	// Every null AnimationCurve field of c gets an ease-in-out from 0 to 1.
	static void Curves(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.FieldType == typeof(AnimationCurve) && f.GetValue(c) == null) f.SetValue(c, AnimationCurve.EaseInOut(0f, 0f, 1f, 1f));
	}

	// A part of the rig at a local position, on a layer, with a collider (sphere of radius r, or a
	// box of size s) and components.
	static GameObject Part(GameObject parent, string path, Vector3 at, int layer, float r, params Type[] comps)
	{
		GameObject go = Obj(parent, path, comps);
		go.transform.localPosition = at;
		go.layer = layer;
		if (r > 0f) C<SphereCollider>(go).radius = r;
		return go;
	}

	static GameObject Box(GameObject parent, string path, Vector3 at, Vector3 size, int layer, params Type[] comps)
	{
		GameObject go = Part(parent, path, at, layer, 0f, comps);
		C<BoxCollider>(go).size = size;
		return go;
	}

	static GameObject Place(GameObject parent, string name, Vector3 at, int layer)
	{
		return Part(parent, name, at, layer, 0.3f, typeof(HidingPlace));
	}

	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static void PlayLevel()
	{
		const int mouth = (int)Layers.Mouth, eyesL = (int)Layers.Eyes, head = (int)Layers.Head, polypsL = (int)Layers.Polyps,
			belly = (int)Layers.Belly, anim = (int)Layers.AnimNode, foot = (int)Layers.FootSearch, toesL = (int)Layers.Toes;
		GameObject gameplay = Root("__Gameplay", typeof(HideAndSeek), typeof(TutorialManager));
		if (gameplay == null) return;
		gameplay.layer = (int)Layers.InputPln;
		C<BoxCollider>(gameplay).size = new Vector3(40f, 40f, 0.01f);
		GameObject plane = Root("LocalInputPlane", typeof(BoxCollider));
		plane.layer = (int)Layers.LocalInput;
		plane.GetComponent<BoxCollider>().size = new Vector3(40f, 40f, 0.01f);
		// The range a held node may be dragged in: on the input plane's layer, switched on while held.
		foreach (string l in new[] { "Limit_Mouth", "Limit_Eyes_L", "Limit_Eyes_S", "Limit_Polyps", "Limit_Toes" })
		{
			GameObject lim = Root(l, typeof(BoxCollider));
			lim.layer = (int)Layers.InputPln;
			lim.tag = "Limit";
			BoxCollider box = lim.GetComponent<BoxCollider>();
			box.size = new Vector3(1.5f, 1.5f, 0.5f);
			box.enabled = false;
		}
		Root("DebugCntrlSphere", typeof(MeshRenderer));
		Root("DebugBhvSphere", typeof(MeshRenderer));
		// In front of the monster where the camera stands in the default view: the hints' markers hide
		// as the camera comes nearer their parts than to it.
		At(Root("InputBlocker"), 0f, 1f, -10f).layer = (int)Layers.InputBlocker;

		GameObject mcGo = Root("__MonsterController", typeof(MonsterController), typeof(MonsterBehaviour), typeof(MonsterAudio), typeof(MonsterDance));
		MonsterController mc = mcGo.GetComponent<MonsterController>();
		Curves(mc);
		mc.blinkingSpeed = mc.eyeSpringSpeed = 5f;
		mc.eyeBlinkRandomMax = 2;
		mc.eyeNoiseRotMin = new Vector2(-3f, -3f);
		mc.eyeNoiseRotMax = new Vector2(3f, 3f);
		mc.headOffsetAmt = 0.2f;
		foreach (string t in new[] { "eyeTgt", "staticTargetFront", "playerHeadTarget", "playerEyesTarget", "fingerEyeTgt", "headTgt", "headTgtToFollow", "headEyeOffsetTgt", "jawTgtFollow" })
			At(Set(mc, t, mcGo, t), 0f, 3f, -5f);
		At(Obj(mcGo, "Head-Eye_OffsetTarget"), 0f, 3f, -1f);
		Set(mc, "head_eye_tgt", mcGo, "HeadEyeTarget", typeof(HeadTarget));
		At(Set(mc, "camTarget", mcGo, "CamTarget", typeof(CamTarget)), 0f, 1f, 0f);
		GameObject[] camSpots = { At(Obj(mcGo, "CamSpot_Default"), 0f, 1f, 0f), At(Obj(mcGo, "CamSpot_Head"), 0f, 3.5f, 3f),
			At(Obj(mcGo, "CamSpot_FootL"), -1.2f, -2f, 4f), At(Obj(mcGo, "CamSpot_FootR"), 1.2f, -2f, 4f) };
		SetAll(mc, "staticCamTargets", camSpots);
		SetAll(mc, "rotationColliders", Box(mcGo, "RotationCollider", new Vector3(0f, -3.5f, 0f), new Vector3(8f, 1f, 4f), (int)Layers.Podest));

		GameObject m = Root("Monster", typeof(Animation));
		mc.monster = m;
		m.GetComponent<Animation>().AddClip(new AnimationClip { name = "Idle", length = 2f }, "Idle");
		mc.startupAnimations = Clips("Idle");
		mc.finishAnimation = new AnimationClip { name = "Finish", length = 2f };
		m.GetComponent<Animation>().AddClip(mc.finishAnimation, "Finish");
		List<GameObject> meshes = new List<GameObject>();
		for (int n = 1; n <= 6; n++) meshes.Add(Obj(m, "Monster_" + n.ToString("00"), typeof(SkinnedMeshRenderer)));
		SetAll(mc, "monsterMeshes", meshes.ToArray());
		foreach (string s in new[] { "Monster_Skeleton", "Monster_SkeletonTail", "Root/Bn_Belly/Bn_Head/Monster_Skull_1eye", "Root/Bn_Belly/Bn_Head/Monster_Skull_2eyes" })
			Obj(m, s, typeof(MeshRenderer));
		Set(mc, "tongueMesh", m, "Root/Bn_Belly/LipsParent/Tongue", typeof(MeshRenderer));

		GameObject bel = Box(m, "Root/Bn_Belly", Vector3.zero, new Vector3(3f, 3f, 1f), belly);
		mc.belly = bel.transform;
		mc.bottom = Obj(bel, "Bottom").transform;
		Obj(bel, "Tut_Belly");
		GameObject hd = Box(bel, "Bn_Head", new Vector3(0f, 2.5f, 0f), new Vector3(2.5f, 2f, 1f), head, typeof(DynamicBone));
		mc.head = hd.transform;
		mc.dynamicPolyp = C<DynamicBone>(hd);
		Obj(hd, "Tut_Head");
		// The head view's swipe areas: a drag turns the view, a tap leaves it (podest layer).
		SetAll(mc, "headSwipers", Part(hd, "HeadSwiper_L", Vector3.zero, (int)Layers.Podest, 0f, typeof(MeshCollider)), Part(hd, "HeadSwiper_R", Vector3.zero, (int)Layers.Podest, 0f, typeof(MeshCollider)));
		foreach (string j in new[] { "jaw", "jawAnim", "jawHeadClosed", "jawHeadNormal", "jawDriver" }) Set(mc, j, hd, "Jaw/" + j);
		foreach (string side in new[] { "L", "C", "R" }) MakeEye(mc, hd, side);

		// Polyps on top of the head: the head view's hiding places, with their hats.
		GameObject pp = Obj(hd, "Polyps");
		SetAll(mc, "polypParents", pp);
		List<GameObject> polyps = new List<GameObject>(), hats = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			GameObject p = Part(pp, "Polyp_" + (i + 1), new Vector3(i - 1f, 1.2f, -0.2f), polypsL, 0.3f, typeof(Node), typeof(HidingPlace));
			polyps.Add(p);
			hats.Add(Obj(p, "-Hat", typeof(MeshFilter), typeof(MeshRenderer), typeof(PolypHatOffset)));
		}
		Obj(polyps[2], "Tut_PolypR");
		Obj(polyps[1], "Tut_PolypC");
		SetAll(mc, "polyps", polyps.ToArray());
		SetAll(mc, "polypHats", hats.ToArray());
		mc.hatCarrier = Obj(hd, "-HatCarrier", typeof(MeshFilter), typeof(MeshRenderer));
		mc.glassesFrameCarrier = Obj(hd, "-GlassesFrame", typeof(MeshFilter), typeof(MeshRenderer));
		mc.glassesGlassCarrier = Obj(hd, "-GlassesGlass", typeof(MeshFilter), typeof(MeshRenderer));

		// The mouth: lip nodes round the opening, its closer and opener, cavity and teeth.
		GameObject lips = At(Obj(bel, "LipsParent"), 0f, 1.3f, -0.6f);
		Obj(lips, "Tut_Mouth");
		GameObject stretcher = Obj(lips, "Bn_Lips_Automatic_001/Bn_Lips_Opener_001/Bn_Lips_Stretcher_001");
		mc.moustacheAcsrCarrier = Obj(stretcher, "-Moustache", typeof(MeshRenderer));
		List<GameObject> lipNodes = new List<GameObject>();
		for (int i = 0; i < 6; i++)
		{
			float a = i * (float)Math.PI / 3f;
			lipNodes.Add(Part(lips, "Lip_" + (i + 1), new Vector3(0.6f * (float)Math.Cos(a), 0.3f * (float)Math.Sin(a), -0.1f), mouth, 0.15f, typeof(Node)));
		}
		SetAll(mc, "lipsNodes", lipNodes.ToArray());
		mc.mouthCloser = C<BoxCollider>(Part(lips, "MouthCloser", new Vector3(0f, 0f, -0.2f), (int)Layers.MouthCloser, 0f));
		mc.mouthOpener = C<BoxCollider>(Part(lips, "MouthOpener", Vector3.zero, mouth, 0f));
		mc.mouthOpener.size = new Vector3(1f, 0.4f, 0.2f);
		SetAll(mc, "mouthCavityColliders", Box(lips, "MouthCavity", new Vector3(0f, 0f, 0.2f), new Vector3(0.8f, 0.3f, 0.2f), mouth));
		List<GameObject> teeth = new List<GameObject>();
		for (int i = 0; i < 10; i++) teeth.Add(Obj(lips, "Tooth_" + (i + 1).ToString("00"), typeof(MeshRenderer)));
		SetAll(mc, "teeth", teeth.ToArray());
		mc.tieCarrier = Obj(bel, "-Tie", typeof(MeshRenderer));

		// Arms: raised by a drag, they uncover their hiding places; hands carry accessories.
		List<GameObject> hands = new List<GameObject>(), handAcsrs = new List<GameObject>();
		foreach (string side in new[] { "L", "R" })
		{
			float x = side == "L" ? -1.9f : 1.9f;
			GameObject arm = Part(bel, "Arm_" + side, new Vector3(x, 0.4f, -0.6f), anim, 0.4f, typeof(AnimatedNode));
			AnimatedNode an = C<AnimatedNode>(arm);
			an.actionName = "Arm" + side;
			an.behaviourName = "ArmSearchBhv";
			an.myAnimation = new AnimationClip { name = "Arm" + side + "Raise", length = 1f };
			m.GetComponent<Animation>().AddClip(an.myAnimation, an.myAnimation.name);
			an.myTargetEye = an.myTargetHead = arm.transform;
			an.myHidingPlaces.Add(Place(bel, "Armpit_" + side, new Vector3(x * 0.8f, 0.9f, -0.3f), belly));
			Obj(arm, "Tut_Arm" + side);
			GameObject hand = Box(arm, "Hand_" + side, new Vector3(x * 0.2f, -0.6f, 0f), new Vector3(0.5f, 0.5f, 0.5f), anim);
			hands.Add(hand);
			handAcsrs.Add(Obj(hand, "-HandAcsr", typeof(MeshFilter), typeof(MeshRenderer)));
			At(Obj(bel, "Tut_Fat" + side), x * 0.6f, -0.8f, -0.6f);
		}
		SetAll(mc, "handColliders", hands.ToArray());
		SetAll(mc, "handAcsrCarriers", handAcsrs.ToArray());

		// Belly hiding places, tapped in the main view.
		for (int i = 0; i < 6; i++)
			Place(bel, "BellyPlace_" + (i + 1), new Vector3((i % 3 - 1) * 0.9f, i < 3 ? 0.5f : -0.6f, -0.8f), belly);

		// Feet: a tap goes to the foot's view, where its toes and hiding place can be tapped.
		GameObject root = bel.transform.parent.gameObject;
		List<GameObject> feet = new List<GameObject>(), toes = new List<GameObject>();
		foreach (string side in new[] { "L", "R" })
		{
			float x = side == "L" ? -1f : 1f;
			GameObject ft = Box(root, "Foot_" + side, new Vector3(x, -2.1f, -0.6f), new Vector3(1f, 0.6f, 0.8f), foot, typeof(FootInfo));
			FootInfo fi = C<FootInfo>(ft);
			fi.side = side;
			fi.myCamStaticTarget = camSpots[side == "L" ? 2 : 3].transform;
			for (int i = 0; i < 2; i++)
			{
				GameObject toe = Part(ft, "Toe_" + side + (i + 1), new Vector3(i * 0.4f - 0.2f, -0.1f, -0.5f), toesL, 0.15f, typeof(Node));
				toes.Add(toe);
				fi.myColliders.Add(toe.transform);
			}
			// Inside the foot: reached only in the foot's view, where the foot's own collider is off.
			GameObject place = Place(ft, "FootPlace_" + side, new Vector3(0f, 0f, -0.1f), toesL);
			fi.myColliders.Add(place.transform);
			fi.myHidingPlaces.Add(place);
			feet.Add(ft);
			Obj(ft, "Tut_Foot" + side);
			Obj(toes[toes.Count - 1], "Tut_Toe" + side);
		}
		SetAll(mc, "feet", feet.ToArray());
		SetAll(mc, "feetSearchs", feet.ToArray());
		SetAll(mc, "toes", toes.ToArray());
		mc.feetAcsrCarrier = Obj(root, "-FeetAcsr", typeof(MeshRenderer));
		mc.feetReturner = C<MeshCollider>(Part(root, "FeetReturner", new Vector3(0f, -1f, -2f), (int)Layers.FeetReturner, 0f));
		// In a foot's view a tap above the feet (on the trunk) goes back to the default view.
		SetAll(mc, "feetTrunkReturners", Box(root, "FeetTrunkReturner", new Vector3(0f, 1.5f, -2f), new Vector3(6f, 6f, 0.1f), (int)Layers.FeetReturner));
		SetAll(mc, "bodyColliders", Box(root, "Trunk", new Vector3(0f, -0.5f, 0.6f), new Vector3(3.5f, 4f, 0.5f), (int)Layers.Podest));
	}

	// One eye on the head: the eyeball, the lids and their stretcher nodes, two hiding places.
	static void MakeEye(MonsterController mc, GameObject head, string side)
	{
		float x = side == "L" ? -0.6f : side == "R" ? 0.6f : 0f;
		GameObject eye = Part(head, "Eye_" + side, new Vector3(x, 0.2f, -0.6f), (int)Layers.Eyes, 0.3f, typeof(Eye));
		Eye e = C<Eye>(eye);
		Curves(e);
		e.eyeSide = side;
		e.xRotMin = e.yRotMin = -30f;
		e.xRotMax = e.yRotMax = 30f;
		e.eyeball = Obj(eye, "Eyeball", typeof(MeshRenderer)).transform;
		e.eyelidUp = Obj(eye, "Eyelid_Up").transform;
		e.eyelidDown = Obj(eye, "Eyelid_Down").transform;
		e.eyelidStretcherUp = Obj(eye, "Eyelid_Up/Stretcher", typeof(Node)).transform;
		e.eyelidStretcherDown = Obj(eye, "Eyelid_Down/Stretcher", typeof(Node)).transform;
		e.eyelidMeshes = new[] { Obj(eye, "Eyelid_Up/Mesh", typeof(MeshRenderer)), Obj(eye, "Eyelid_Down/Mesh", typeof(MeshRenderer)) };
		e.defaultState = new EyeState(new Vector4(10f, -10f, 0f, 0f), true, true);
		e.openState = new EyeState(new Vector4(10f, -30f, 0f, 0f), true, true);
		e.closedState = new EyeState(new Vector4(-40f, 40f, 0f, 0f), false, false);
		e.currentState = e.defaultState;
		for (int i = 0; i < 2; i++) e.myHidingPlaces.Add(Place(eye, "EyePlace_" + (i + 1), new Vector3(i * 0.3f - 0.15f, 0.35f, -0.1f), (int)Layers.Eyes));
		if (side != "C") Obj(eye, "Tut_Eye" + side);
		mc.eyeScripts.Add(e);
		mc.eyes.Add(eye.transform);
		mc.eyeballs.Add(e.eyeball);
		mc.eyeNodes.Add(e.eyelidStretcherUp);
		mc.eyeNodes.Add(e.eyelidStretcherDown);
	}
}
