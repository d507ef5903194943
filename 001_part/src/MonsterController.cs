/*
 * Sets up a monster's look at load time and applies custom skins, colours and accessories
 * afterwards. SetMonsterMtl picks the skin mesh and texture resolution, fills skeletonMeshes and
 * sets materialsInitialized. SetCustomMtlTexture and ApplyProperMtls later swap materials on that
 * same mesh, so SetMonsterMtl has to run before either of them has any effect. CheckForCustomSkin
 * reads the saved skin and colour indices for the loaded monster. CheckForAcsrs sends each saved
 * accessory through SetAccessory, which remembers one name per slot and skips a slot whose name
 * has not changed. Most lookups go through GameObject.Find or Transform.Find by name, so renaming
 * scene objects breaks them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public partial class MonsterController : MonoBehaviour
{
	//CHARACTER APPEARANCE STUFF
	public GameObject monster;
	public MonsterDefinition currentMonsterDef;
	public Transform belly;
	public Transform bottom;
	public AnimationClip[] startupAnimations;
	public AnimationClip mouthOpenAnimation;
	public AnimationClip mouthCloseAnimation;
	public AnimationClip tongueIn_OutAnimation;
	public AnimationClip discoDanceAnimation;
	//FACIAL ANIMATION VARIABLES	
	//MOUTH SETTINGS
	public float mouthOpenSpeed = 1f;
	public int lipsInfluence = 5;//How many lip nodes before and after each node will influence the pos / rot.
	public AnimationCurve lipsCurve;
	public float mouthSpringSpeed = 1;
	public AnimationCurve mouthSpringCurve;
	public float mouthNodeRotAmt = 1;
	public Transform head;
	public MeshCollider[] headSwipers;
	public Transform headTgt;
	public Transform headTgtToFollow;
	public Transform head_eye_tgt;
	public Transform headEyeOffsetTgt;
	public float headDefaultOffset;
	public float headOffsetAmt;
	public Vector3 headUp = Vector3.left;
	//HEAD SWAYING SETUP
	public float headSwingInfluence;
	public float headBobSpeed;
	public float headBobintensity;
	public AnimationCurve headBobCurve;
	private float initialHeadOffset = 0;
	private float initialHeadSwing = 0;
	private float initialBellyPos = 0;
	//JAW SETUP
	public Transform jaw;
	public Transform jawAnim;
	public Transform jawHeadClosed;
	public Transform jawHeadNormal;
	public Transform jawDriver;
	//MOUTH SHAPE SETUP PART 1: LIPS
	public Transform lipsParent;
	public Transform upperLipsParent;
	public Transform lowerLipsParent;
	public List<Transform> lipsAutomatic = new List<Transform>();
	public List<Transform> lipsNodes = new List<Transform>();
	public List<Node> lipsNodeScripts = new List<Node>();
	private List<Transform> upperLips = new List<Transform>();
	private List<Transform> lowerLips = new List<Transform>();
	public AnimationCurve autoLipsCurve;
	//Dynamic mouth open or close physics collider setup		
	public BoxCollider mouthCloser;
	public BoxCollider mouthOpener;
	//----------
	//MOUTH SHAPE SETUP PART 2: PAST LIPS ( face )
	public Transform eyesParent;
	public Material monsterEyeMtl;
	//----------
	// Eye Target setup - targetting methodology
	public Transform eyeTgt;
	public Transform staticTargetFront;
	public Transform playerHeadTarget;
	public Transform playerEyesTarget;
	public Transform fingerEyeTgt;
	//Eye Blinking and Wiggling setup
	public int eyeBlinkRandomMax;
	public float blinkingSpeed;
	public float eyelidNodeRotAmt;
	public float eyeSpringSpeed;
	public List<Eye> eyeScripts = new List<Eye>();
	public List<Transform> eyes = new List<Transform>();
	public List<Transform> eyeballs = new List<Transform>();
	public List<Transform> eyeNodes = new List<Transform>();
	public List<Node> eyeNodeScripts = new List<Node>();
	public AnimationCurve eyeWiggleX;
	public AnimationCurve eyeWiggleY;
	//Pupil lock settings
	public Vector2 eyeNoiseRotMin;
	public Vector2 eyeNoiseRotMax;
	//Dynamic Mouth Collider setup
	public List<Transform> handColliders = new List<Transform>();
	public List<Transform> mouthCavityColliders = new List<Transform>();
	public List<Transform> bodyColliders = new List<Transform>();
	//----------
	//ANIMATION NODE DRIVEN DYNAMIC COLLIDER setup
	public float animNodeBeginSearch = 0.5f;
	//----------
	//FEET PLACEMENT SETUP
	public List<Transform> feet = new List<Transform>();
	public List<Transform> feetSearchs = new List<Transform>();
	//----------
	//TOE SPRING JOINT SETUP
	public List<Transform> toes = new List<Transform>();
	public List<Node> toeNodeScripts = new List<Node>();
	public AnimationCurve toeSpringCurve;
	public float toeSpringSpeed = 1;
	public float toeNodeRotAmt = 1;
	//----------
	//FEET SWIPING RETURN COLLIDERS SETUP
	public MeshCollider feetReturner;
	public BoxCollider[] feetTrunkReturners;
	//POLYP WIGGLING SETUP
	public DynamicBone dynamicPolyp;
	private Vector3 defaultPolypForce;
	public List<Transform> polypParents = new List<Transform>();
	public List<Transform> polyps = new List<Transform>();
	public List<GameObject> polypHats = new List<GameObject>();
	public List<Node> polypNodeScripts = new List<Node>();
	public float polypSpringSpeed = 1;

	//CAMERA TARGET SETUP
	public CamTarget camTarget;
	public Transform[] staticCamTargets;
	//ROTATE COLLIDERS
	public GameObject[] rotationColliders;
	//LEGACY
	public AnimationClip finishAnimation;
	public AnimationCurve smoothCurve;
	public AnimationCurve linearCurve;
	public AnimationCurve hopCurve;

	public bool realtimeAdjustment = false;

	//INIT
	private SkinnedMeshRenderer monsterSkinRenderer;
	private Animation monsterAnimation;
	private InputController inputController;
	private HideAndSeek hideAndSeek;
	//Facial Animation vars (lips & eyes & eyeballs)
	private int lipNodesCount;
	private int eyeNodesCount;
	private Transform eyeball;
	private Vector3 eyeTgtVelocity;
	private Transform eyeTgtFollow;
	private bool ignoreEyeRelease;
	private Transform headOffsetTgtToFollow;
	private Vector3 headOffsetTgtVelocity;
	private Vector3 headTgtVelocity;
	private Vector3 jawTgtVelocity;
	public Transform jawTgtFollow;
	//DYNAMIC COLLDERS VARS
	private float lastDragDistance;
	//PRIVATE SETUP
	private MonsterAudio monsterAudio;
	private MonsterBehaviour monsterBehaviour;
	private GUI_Control guiControl;
	private float laughCount = 0;
	/// <summary>
	/// Static, so all instances share it. SetCustomMtlTexture does nothing until it is true.
	/// </summary>
	public static bool monsterReady = false;
	//MONSTER ACSR MESHES SETUP
	public GameObject[] monsterMeshes;
	public List<GameObject> skeletonMeshes = new List<GameObject>();
	public GameObject tongueMesh;
	private List<GameObject> monsterEyelidMeshes = new List<GameObject>();
	public GameObject[] teeth;
	//MONSTER MORPHERS SETUP
	public Transform morpher_U;
	public Transform morpher_Puke;
	//LAUGHING RATIO BASED
	public LaughingAnimation laugh_S;
	public LaughingAnimation laugh_M;
	public LaughingAnimation laugh_L;
	public LaughingAnimation laugh_XL;
	public int randomBugHuntLaugh = 3;
	private string laughLastPlayed;
	private float openDanceTimer = 0;
	//ACSRS SETUP
	public GameObject[] handAcsrCarriers;
	public GameObject hatCarrier;
	public GameObject feetAcsrCarrier;
	public GameObject moustacheAcsrCarrier;
	public GameObject tieCarrier;
	public Material tieTransparentMtl;
	private Material tieCurrentMtl;
	public GameObject glassesFrameCarrier;
	public GameObject glassesGlassCarrier;
	//EDITOR PANEL STUFF, TRYING TO GIVE A LITTLE CONTROL OVER YOUR CHARACTER	
	public bool playIdle = false;
	public bool debuggingMouth = false;
	public bool debuggingControl = false;
	public bool debuggingBehaviourPlay = false;
	public Material debugMat1;
	public Material debugMat2;
	public Material debugMat3;
	private GameObject debugControlSphere;
	private int canControlLastTime;
	private GameObject debugBhvSphere;
	private bool pauseBehavioursLastTime = false;
	//CUSTOM SKIN APPLYING STUFF
	private GameObject usedMonsterMesh;
	/// <summary>
	/// Holds "High" or "Low" once SetMonsterMtl has run. SetCustomMtlTexture adds it to every
	/// resource name it loads, so custom textures follow the resolution picked at load time.
	/// </summary>
	private string textureRes;
	/// <summary>
	/// Set only at the end of SetMonsterMtl. ApplyProperMtls checks it, so it never touches
	/// usedMonsterMesh before that mesh is assigned.
	/// </summary>
	private bool materialsInitialized = false;
	/// <summary>
	/// These six fields hold the name of the accessory last applied to each slot. SetAccessory
	/// compares against them to skip re-applying the same item. They start null, so the first
	/// accessory with a non-null name in a slot is always applied.
	/// </summary>
	private string currentAcsr_Head;
	private string currentAcsr_Hands;
	private string currentAcsr_Front;
	private string currentAcsr_Feet;
	private string currentAcsr_Eyes;
	private string currentAcsr_Mouth;
	//FEET RETURN CALCS
	private Vector3 headPosLastFrame;
	private Quaternion headRotLastFrame;
	//ROTATION TO SPEED FUNCTION
	private Vector3 smoothVelocity;
	private float smoothTime = 0.01f;
	//EXPOSE THESE TO UNITY4 EDITOR
	public float posDampmaxSpeed;
	public float angleDampmaxSpeed;
	private float yVelocity = 0.0f;
	private float xVelocity = 0.0f;
	private float zVelocity = 0.0f;
	//BOTTOM MODIFIANTS / FEET
	private float bottomModifier;
	//BLUSH STUFF
	private float blushStartAt = 0.3f;
	private float blushSpeed = 0.5f;
	//CUSTOMIZING COLORS
	private Material colorizedMtl;
	private Material colorizedEyelidMtl;
	private bool didColorizeCustom;
	//STUFF
	private bool usingItem;
	private float mainLightIntensityWas;

	//********* SETTING UP STAGES FOR CUSTOMER ARRIVAL *********//
	public void Start()
	{
		// GameObject.Find returns null when no active object has that name, so these debug spheres
		// may be null in scenes that lack them.
		debugControlSphere = GameObject.Find("DebugCntrlSphere");
		debugBhvSphere = GameObject.Find("DebugBhvSphere");
		Reset();
	}
	//********* MONSTER MTL SETUP AT LOAD TIME *********//
	public IEnumerator SetMonsterMtl(Material toMaterial, string environment, string usedMesh, bool hasTail, int eyesCount)
	{
		// The method is declared as IEnumerator but never yields. Its whole body therefore runs at
		// the moment it is called, and the empty enumerator it returns ends at once if it is
		// started as a coroutine. usedMesh is a child path under the monster root, and Find throws
		// if that child is missing, because .gameObject is read straight away.
		usedMonsterMesh = monster.transform.Find(usedMesh).gameObject;		
		//Reset the dynamic bone addon to make sure it's not doing randomly funny stuff when loading the scene
		dynamicPolyp.enabled = false;
		// The snow particles under the main camera are switched on only for the "Christmas"
		// environment and switched off for every other value.
		if(environment == "Christmas") GameObject.Find("_Camera_Main").transform.Find("prt_snow").gameObject.SetActive(true);
		else GameObject.Find("_Camera_Main").transform.Find("prt_snow").gameObject.SetActive(false);
		//Determine if should load HD textures
		textureRes = "High";
		// The starting "High" is always overwritten. Screen height is compared with the UI's HD
		// limit, and then any quality setting other than "Low" forces "High". Example: a limit of
		// 1080 on a 720-pixel screen gives "Low" only while quality is "Low".
		int limit = ((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).HDresLimit;
		if(Screen.height >= limit) textureRes = "High";
		else textureRes = "Low";
		if(GUI_Control.quality != "Low") textureRes = "High";
		//Render the default monster sampling texture
		string monsterIDSuffix = UberManager.loadedMonster.ToString("00");
		string monsterTexturePfName = "monster_"+monsterIDSuffix+"_clr_"+textureRes;	
		toMaterial.mainTexture = (Texture)Resources.Load(monsterTexturePfName);
		// White is set so the tint does not change the loaded texture's colours.
		toMaterial.color = Color.white;
		//Disable all monster Skin Meshes
		if(monsterMeshes.Length > 0) foreach(GameObject monsterMesh in monsterMeshes) if(monsterMesh && monsterMesh != usedMonsterMesh) monsterMesh.SetActive(false);
		//Add skeleton meshes (since we're storing our rig meshes within the skine renders)
		skeletonMeshes.Clear();
		skeletonMeshes.Add(monster.transform.Find("Monster_Skeleton").gameObject);
		if(hasTail) skeletonMeshes.Add(monster.transform.Find("Monster_SkeletonTail").gameObject);
		// An eyesCount of exactly 1 picks the one-eye skull. Any other value picks the two-eye
		// skull.
		if(eyesCount == 1) skeletonMeshes.Add(monster.transform.Find("Root/Bn_Belly/Bn_Head/Monster_Skull_1eye").gameObject);
		else skeletonMeshes.Add(monster.transform.Find("Root/Bn_Belly/Bn_Head/Monster_Skull_2eyes").gameObject);
		//Now that we're at ready state, get skinned's renderer and material
		monsterSkinRenderer = (SkinnedMeshRenderer)usedMonsterMesh.GetComponent(typeof(SkinnedMeshRenderer));
		//Apply the materials on all consiented meshes
		usedMonsterMesh.renderer.material = toMaterial;	 
		// The tongue gets the same material as the body so both show the same texture and tint.
		tongueMesh.renderer.material = toMaterial;	
		// Set last, once usedMonsterMesh and the materials are in place.
		materialsInitialized = true;
		return new object[0].GetEnumerator();
	}
	public void SetCustomMtlTexture(string skin, bool applyMaterial)
	{
		// usedMonsterMesh is only set by SetMonsterMtl. Together with monsterReady, this check
		// keeps the method from running before load setup is done.
		if(monsterReady && usedMonsterMesh)
		{
			// The custom materials live on the scene's "__UberManager" object and are shared, so
			// changing their textures affects every renderer that uses them.
			UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
			//Set monster base texture on shader
			if(!Statics.customBaseTextureSet)
			{
				// The base and channel textures are loaded only while the static
				// Statics.customBaseTextureSet flag is false. Once it is set, later calls load
				// only the skin-specific sample texture. The base textures keep the resolution in
				// force when they were first loaded.
				uberManager.monsterCustomMtl.SetTexture("_MainTex", (Texture)Resources.Load("monster_Clr_Custom_Base_"+textureRes));
				uberManager.monsterCustomMtl.SetTexture("_ChanelTex", (Texture)Resources.Load("monster_Clr_Custom_mainPair_"+textureRes));				
				uberManager.monsterCustomEyelidsMtl.SetTexture("_MainTex", (Texture)Resources.Load("eyelid_Clr_Custom_Base_"+textureRes));
				uberManager.monsterCustomEyelidsMtl.SetTexture("_ChanelTex", (Texture)Resources.Load("eyelid_Clr_Custom_mainPair_"+textureRes));
				uberManager.monsterCustomEyelidsMtl.SetTexture("_SampleTex", (Texture)Resources.Load("CustomSkins/eyelidSamplerDummy"));
				Statics.customBaseTextureSet = true;
			}
			//Set custom monster sample texture
			if(skin != null && skin != string.Empty) uberManager.monsterCustomMtl.SetTexture("_SampleTex", (Texture)Resources.Load( "CustomSkins/"+skin+"_"+textureRes ));
			//Apply on materials
			if(applyMaterial)
			{
				// In x-ray mode the mesh and eyelid materials are left alone, but the eye colour
				// below is still updated.
				if(!Statics.xRayTrue)
				{
					// The body is given the shared custom material, while each eyelid mesh goes
					// through renderer.material.
					usedMonsterMesh.renderer.sharedMaterial = uberManager.monsterCustomMtl;
					foreach(GameObject eyelidMesh in monsterEyelidMeshes) eyelidMesh.renderer.material = uberManager.monsterCustomEyelidsMtl;
				}
				uberManager.monsterEyeMtl.SetColor("_Color", UberManager.currentEyeClr);
			}
		}
	}
	public void CheckForCustomSkin()
	{
		//Check if user has a custom skin
		int thisMonsterSkin = UberManager.customSavedSkins_Ints[UberManager.loadedMonster-1];
		// loadedMonster is 1-based, so it is reduced by 1 to index the saved arrays. A stored skin
		// index of 0 means no custom skin, and indices at or past the list count are ignored.
		// Example: with 5 skins, a stored 3 applies skin 3, while 0 or 5 applies nothing.
		if(thisMonsterSkin > 0 && thisMonsterSkin < CustomizationSkins.customSkins.Count)
		{
			//Set that we're using a custom skin
			Statics.usingCustomSkin = true;
			//Set the texture
			string skinName = CustomizationSkins.customSkins[thisMonsterSkin].skin;
			// The texture only reaches the mesh if monsterReady is already true; otherwise
			// SetCustomMtlTexture returns without doing anything.
			SetCustomMtlTexture(skinName, true);
			//Teint accordignly to colors
			UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
			// Four colour channels are restored, each from its own saved array and colour table:
			// channels 1 to 3, then 4 for the eyes. The colour indices are used as stored, with no
			// range check.
			int colorIndex = UberManager.customSavedColors_1_Ints[UberManager.loadedMonster-1];
			CustomColor color = CustomizationColors.customColors[colorIndex];
			uberManager.SetCustomColor(1, color.color, true);
			colorIndex = UberManager.customSavedColors_2_Ints[UberManager.loadedMonster-1];
			color = CustomizationColors.customColors_2[colorIndex];
			uberManager.SetCustomColor(2, color.color, true);
			colorIndex = UberManager.customSavedColors_3_Ints[UberManager.loadedMonster-1];
			color = CustomizationColors.customColors_3[colorIndex];
			uberManager.SetCustomColor(3, color.color, true);
			colorIndex = UberManager.customSavedColors_Eyes_Ints[UberManager.loadedMonster-1];
			color = CustomizationColors.customColors_Eye[colorIndex];
			uberManager.SetCustomColor(4, color.color, true);
		}
	}
	public void ApplyProperMtls()
	{
		// Puts the standard materials back, in contrast to SetCustomMtlTexture. Without the flag,
		// usedMonsterMesh could still be unassigned.
		if(materialsInitialized)
		{
			UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
			if(!Statics.xRayTrue)
			{
				usedMonsterMesh.renderer.sharedMaterial = uberManager.monsterMtl;
				foreach(GameObject eyelidMesh in monsterEyelidMeshes) eyelidMesh.renderer.material = uberManager.monsterEyelidsMtl;
			}
			// The eye colour comes from the loaded monster's own irisColor rather than the custom
			// eye colour.
			uberManager.monsterEyeMtl.SetColor("_Color", UberManager.monster.irisColor);
		}
	}
	public void CheckForAcsrs()
	{
		// There is one accessory slot per UI carousel, and the loop index i is that slot's number
		// when reading saved data.
		int howMany = ((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).acsrsCarousels.Length;
		for(int i = 0; i < howMany; i++)
		{
			// The saved value for this monster and slot indexes customAcsrs directly, so each slot
			// always gets some accessory, possibly an empty one that clears it.
			int onIndex = CustomizationAccessories.ReadSavedAcsrsAt(UberManager.loadedMonster-1, i);
			SetAccessory(CustomizationAccessories.customAcsrs[onIndex]);
		}
	}
	//Apply Acsrs
	public void SetAccessory(CustomAcsr acsr)
	{
		// The suffix serves as both folder and file suffix. Material "X" at HD loads
		// "Accessories/_HD/X_HD".
		string quality = null;
		if(GUI_Control.quality != "Low") quality = "_HD";
		else quality = "_SD";
		GameObject templateMesh = null;
		//Apply on matching place type
		if(acsr.place == AcsrType.Front && currentAcsr_Front != acsr.name)
		{
			if(acsr.objectPath != string.Empty)
			{
				// The old tie object is hidden before tieCarrier is pointed at the new child, so
				// only one tie object stays visible.
				if(tieCarrier) tieCarrier.SetActive(false);
				tieCarrier = monster.transform.Find(acsr.objectPath).gameObject;
				tieCurrentMtl = Resources.Load("Accessories/"+quality +"/"+ acsr.materialName + quality) as Material;
				tieCarrier.renderer.material = tieCurrentMtl;
				tieCarrier.SetActive(true);
			}
			else
			{
				if(tieCarrier) tieCarrier.SetActive(false);
				tieCarrier = null;
			}
			currentAcsr_Front = acsr.name;
		}
		else if(acsr.place == AcsrType.Head && currentAcsr_Head != acsr.name)
		{
			// A prefab is created as a temporary template, placed at y = -30. Its mesh and
			// material are copied onto the carrier, and the template is destroyed after the
			// branch. With an empty pfabName, templateMesh stays null and the carrier is cleared
			// and hidden.
			if(acsr.pfabName != string.Empty) templateMesh = Instantiate(Resources.Load("AccessoriesPfabs/"+acsr.pfabName+quality) as GameObject, new Vector3(0,-30,0), Quaternion.identity) as GameObject;
			if(templateMesh)
			{
				((MeshFilter)hatCarrier.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)templateMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
				hatCarrier.renderer.sharedMaterial = templateMesh.renderer.sharedMaterial;
				hatCarrier.SetActive(true);
			}
			else
			{
				((MeshFilter)hatCarrier.GetComponent(typeof(MeshFilter))).sharedMesh = null;
				hatCarrier.SetActive(false);
			}
			currentAcsr_Head = acsr.name;
		}
		else if(acsr.place == AcsrType.Hands && currentAcsr_Hands != acsr.name)
		{
			// The same template mesh and material go onto both hand carriers, so the two hands
			// always match.
			if(acsr.pfabName != string.Empty) templateMesh = Instantiate(Resources.Load("AccessoriesPfabs/"+acsr.pfabName+quality) as GameObject, new Vector3(0,-30,0), Quaternion.identity) as GameObject;
			if(templateMesh)
			{
				((MeshFilter)handAcsrCarriers[0].GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)templateMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
				((MeshFilter)handAcsrCarriers[1].GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)templateMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
				handAcsrCarriers[0].renderer.sharedMaterial = templateMesh.renderer.sharedMaterial;
				handAcsrCarriers[1].renderer.sharedMaterial = templateMesh.renderer.sharedMaterial;						
				handAcsrCarriers[0].SetActive(true);
				handAcsrCarriers[1].SetActive(true);
				if(acsr.modifier == Modifier.ArmsScale)
				{
					// Growth in arm size is offset by shrinking the accessory. Example: armsGrowth
					// 1.2 and modParameter 0.5 give 1 − 0.2 × 0.5 = 0.9. An armsGrowth of 1 leaves
					// the scale at 1. The scale is set on each carrier's parent.
					float scale = 1.0f - ( (currentMonsterDef.armsGrowth-1.0f) * acsr.modParameter );
					handAcsrCarriers[0].transform.parent.localScale = Vector3.one*scale;
					handAcsrCarriers[1].transform.parent.localScale = Vector3.one*scale;
				}
				else 
				{
					// The scale is reset so that an earlier ArmsScale accessory does not shrink a
					// hand accessory without that modifier.
					handAcsrCarriers[0].transform.parent.localScale = Vector3.one;
					handAcsrCarriers[1].transform.parent.localScale = Vector3.one;
				}
			}
			else 
			{
				((MeshFilter)handAcsrCarriers[0].GetComponent(typeof(MeshFilter))).sharedMesh = null;
				handAcsrCarriers[0].SetActive(false);
				((MeshFilter)handAcsrCarriers[1].GetComponent(typeof(MeshFilter))).sharedMesh = null;
				handAcsrCarriers[1].SetActive(false);
				handAcsrCarriers[0].transform.parent.localScale = Vector3.one;
				handAcsrCarriers[1].transform.parent.localScale = Vector3.one;
			}
			currentAcsr_Hands = acsr.name;
		}
		else if(acsr.place == AcsrType.Feet && currentAcsr_Feet != acsr.name)
		{
			// The previous feet object is hidden and feetAcsrCarrier is rebound to the found
			// child. With an empty path the carrier is only hidden and stays bound, so it is the
			// one hidden next time.
			if(acsr.objectPath != string.Empty)
			{
				feetAcsrCarrier.SetActive(false);
				feetAcsrCarrier = monster.transform.Find(acsr.objectPath).gameObject;
				feetAcsrCarrier.renderer.material = Resources.Load("Accessories/"+quality +"/"+ acsr.materialName + quality) as Material;
				feetAcsrCarrier.SetActive(true);
			}
			else feetAcsrCarrier.SetActive(false);
			currentAcsr_Feet = acsr.name;
		}
		else if(acsr.place == AcsrType.Eyes && currentAcsr_Eyes != acsr.name)
		{
			if(acsr.pfabName != string.Empty) templateMesh = Instantiate(Resources.Load("AccessoriesPfabs/"+acsr.pfabName+quality) as GameObject, new Vector3(0,-30,0), Quaternion.identity) as GameObject;
			if(templateMesh)
			{
				((MeshFilter)glassesFrameCarrier.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)templateMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
				glassesFrameCarrier.renderer.sharedMaterial = templateMesh.renderer.sharedMaterial;
				glassesFrameCarrier.SetActive(true);
				// The frame comes from the template itself. The lens comes from the template's
				// first child, if it has one; otherwise the lens carrier is hidden.
				if(templateMesh.transform.childCount > 0)
				{
					((MeshFilter)glassesGlassCarrier.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)templateMesh.transform.GetChild(0).gameObject.GetComponent(typeof(MeshFilter))).sharedMesh;
					glassesGlassCarrier.renderer.sharedMaterial = templateMesh.transform.GetChild(0).gameObject.renderer.sharedMaterial;
					glassesGlassCarrier.SetActive(true);
				}
				else glassesGlassCarrier.SetActive(false);
			}
			else 
			{
				((MeshFilter)glassesFrameCarrier.GetComponent(typeof(MeshFilter))).sharedMesh = null;
				glassesFrameCarrier.SetActive(false);
				// The lens mesh is cleared only when the lens carrier is active; an inactive lens
				// is left as it is.
				if(glassesGlassCarrier.activeSelf)
				{
					((MeshFilter)glassesGlassCarrier.GetComponent(typeof(MeshFilter))).sharedMesh = null;
					glassesGlassCarrier.SetActive(false);
				}
			}
			currentAcsr_Eyes = acsr.name;
		}
		else if(acsr.place == AcsrType.Mouth && currentAcsr_Mouth != acsr.name)
		{
			if(acsr.objectPath != string.Empty)
			{
				moustacheAcsrCarrier.SetActive(false);
				// objectPath is resolved under the lips stretcher bone rather than the monster
				// root, so mouth accessories follow the lips.
				moustacheAcsrCarrier = monster.transform.Find( "Root/Bn_Belly/LipsParent/Bn_Lips_Automatic_001/Bn_Lips_Opener_001/Bn_Lips_Stretcher_001/"+acsr.objectPath).gameObject;
				moustacheAcsrCarrier.renderer.material = Resources.Load("Accessories/"+quality +"/"+ acsr.materialName + quality) as Material;
				moustacheAcsrCarrier.SetActive(true);
			}
			else moustacheAcsrCarrier.SetActive(false);
			currentAcsr_Mouth = acsr.name;
		}
		
		//Destroy the polypsized template
		if(templateMesh) Destroy(templateMesh);
		
		
		//Check for mods
		if(acsr.modifier == Modifier.TrunkMove)
		{
			// The trunk is looked up by name across the whole scene. If no active "Trunk" object
			// exists, the modifier is skipped and bottomModifier keeps its earlier value.
			GameObject trunk = GameObject.Find("Trunk");
			if(trunk)
			{
				// The trunk's local Y is set directly to modParameter, and the bottom bone's X is
				// derived from the same value, so the two move together. This runs even when the
				// Feet slot was unchanged, because the modifier check sits outside the slot
				// branches.
				// Worked example: a modParameter of 0.9 gives (1.06 - 0.9) * 2.5 = 0.4. The bottom
				// bone then sits at x = 0.3148949 + 0.4, about 0.715. A modParameter of 1.06
				// leaves the bottom at its base offset, and larger values pull it back past that
				// offset.
				bottomModifier = (1.06f-acsr.modParameter)*2.50f;
				trunk.transform.localPosition = new Vector3(trunk.transform.localPosition.x, acsr.modParameter, trunk.transform.localPosition.z);
				bottom.localPosition = new Vector3(0.3148949f+bottomModifier, bottom.localPosition.y, bottom.localPosition.z);
			}
		}
	}
}
