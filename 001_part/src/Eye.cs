/*
 * Drives one eye: each frame it turns the eyeball toward a shared target plus noise, makes the
 * lids follow the eyeball's pitch, and clamps the eyeball's angles. Coroutines and input handlers
 * write target lid angles into two buffered Euler vectors, and LateUpdate is the only place those
 * reach the lid transforms. Shared Statics flags gate the animations, so a blink, state change,
 * poke or mouth release suspends following. A poke toggles the eye shut, and a drag on a poked eye
 * stretches one lid through a Node and a limiter object.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class Eye : MonoBehaviour
{
	public Eye()
	{
		upperLimiterScale = 0.7f;
		lowerLimiterScale = 1.0f;
		myHidingPlaces = new List<GameObject>();
	}
	
	public IEnumerator Start()
	{
		// Waits one frame before finding "UI Root" and copying its limiter objects. MoveEyelids
		// needs these values, and WiggleEye needs the scale saved here.
		yield return null;
		inputController = (InputController)GameObject.Find("UI Root").GetComponent(typeof(InputController));
		limit_Eyes = inputController.limit_Eyes;
		limit_Eyes_Small = inputController.limit_Eyes_Small;
		initialLocalScale = transform.localScale;
	}
	
	public  void  DefineDefaultState( EyeState toState )
	{
		// Copies the given state into a new object. The open state then takes the default's upper
		// lid angle (x), upper slope (z) and upper follow flag, but keeps its own lower values (y,
		// w).
		defaultState = new EyeState(toState.eyelidRots, toState.upperFollow, toState.lowerFollow);
		openState.eyelidRots.x = defaultState.eyelidRots.x;
		openState.eyelidRots.z = defaultState.eyelidRots.z;
		openState.upperFollow = defaultState.upperFollow;
	}
	
	public  void  Update()
	{
		Quaternion eyeTgtRot = new Quaternion();
		eyelidUpEulerRot.y = eyelidUp.localEulerAngles.y;
		eyelidDownEulerRot.y = eyelidDown.localEulerAngles.y;
		if (Statics.eyeTgt)
		{
			eyeTgtRot = Quaternion.LookRotation(Statics.eyeTgt.position - eyeball.position);
		}
		// setStates pins the lids to the default state. eyelidRots maps x and y to the upper and
		// lower z angles, and z and w to the upper and lower x slopes.
		if (setStates)
		{
			eyelidUpEulerRot.z = defaultState.eyelidRots.x;
			eyelidUpEulerRot.x = defaultState.eyelidRots.z;
			eyelidDownEulerRot.z = defaultState.eyelidRots.y;
			eyelidDownEulerRot.x = defaultState.eyelidRots.w;
		}
		else if (Statics.eyeStateFinished && !eyeClosing && !eyeClosed && !Statics.blinking && !Statics.stopWhiles && !eyePoked && !Statics.mouthReleaseSequenceInProgress)
		{
			// Following runs only when no state change, closing, blink, poke or mouth release is
			// in progress, because those coroutines write the same buffers. The clamped pitch is
			// negated for the upper lid and added for the lower lid, so the two lids mirror each
			// other around the state's offsets.
			if (currentState.upperFollow)
			{
				eyelidUpEulerRot.z = -ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z) + currentState.eyelidRots.x;
			}
			if (currentState.lowerFollow)
			{
				eyelidDownEulerRot.z = ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z) + currentState.eyelidRots.y;
			}
		}
		Quaternion noiseTgtRot = Quaternion.Euler(eyeTgtRot.eulerAngles.x + Statics.eyeNoiseRot.x, eyeTgtRot.eulerAngles.y + Statics.eyeNoiseRot.y, eyeTgtRot.eulerAngles.z);
		float correction = Quaternion.Angle(eyeball.rotation, noiseTgtRot);
		// The step limit is ten times deltaTime of the remaining angle, so the eye eases in. At 60
		// fps about a sixth of the gap closes each frame.
		eyeball.rotation = Quaternion.RotateTowards(eyeball.rotation, noiseTgtRot, correction * Time.deltaTime * 10.0f);
	}
	
	public  void  LateUpdate()
	{
		Quaternion eyelidUpTgt = Quaternion.Euler(eyelidUpEulerRot);
		Quaternion eyelidDownTgt = Quaternion.Euler(eyelidDownEulerRot);
		// Slerp runs from the target toward the current rotation. A factor of 0 snaps the lid to
		// the buffer, and 1 leaves it where it is. The factor is totalAnimationLerp scaled by |1 -
		// blinkAllowedDuringAnim|.
		eyelidUp.localRotation = Quaternion.Slerp(eyelidUpTgt, eyelidUp.localRotation, Statics.totalAnimationLerp * Mathf.Abs(1 - Statics.blinkAllowedDuringAnim));
		eyelidDown.localRotation = Quaternion.Slerp(eyelidDownTgt, eyelidDown.localRotation, Statics.totalAnimationLerp * Mathf.Abs(1 - Statics.blinkAllowedDuringAnim));
		float xClamp = ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z);
		eyeball.localEulerAngles = new Vector3(xClamp, eyeball.localEulerAngles.y, eyeball.localEulerAngles.z);
		float yClamp = ClampAngle(eyeball.localEulerAngles.y, yRotMin, yRotMax, eyeball.localEulerAngles.z);
		eyeball.localEulerAngles = new Vector3(eyeball.localEulerAngles.x, yClamp, eyeball.localEulerAngles.z);
	}
	
	public IEnumerator WiggleEye( float speed, float amount )
	{
		float lerp = 0.0f;
		while (!(lerp >= 1.0f) && !Statics.stopWhiles)
		{
			lerp += Time.deltaTime * speed;
			lerp = Mathf.Clamp(lerp, 0f, 1f);
			// Each axis is offset from the saved baseline by amount times its curve value. With
			// speed 3, the wiggle lasts about a third of a second.
			transform.localScale = new Vector3(initialLocalScale.x + amount * eyeWiggleX.Evaluate(lerp), transform.localScale.y, transform.localScale.z);
			transform.localScale = new Vector3(transform.localScale.x, initialLocalScale.y + amount * eyeWiggleY.Evaluate(lerp), transform.localScale.z);
			yield return null;
		}
		if (!Statics.stopWhiles)
		{
			transform.localScale = initialLocalScale;
		}
		
	}
	
	/// <summary>
	/// Folds the angle once by 360, then treats values under 180 as positive and clamps them to
	/// 0..max. Values of 180 or more are treated as negative and clamped to 360+min..360. Example
	/// with min -30 and max 30: 45 gives 30, 350 stays 350, and 200 gives 330.
	/// </summary>
	public static  float ClampAngle( float angle, float min, float max, float zComponent )
	{
		float clampedAngle = 0.0f;
		if (!(angle >= (-360)))
		{
			angle += 360;
		}
		if (!(angle <= 360))
		{
			angle -= 360;
		}
		if (!(angle >= 180))
		{
			clampedAngle = Mathf.Clamp(angle, 0.0f, max);
		}
		else
		{
			clampedAngle = Mathf.Clamp(angle, (360 + min), 360.0f);
		}
		return clampedAngle;
	}
	
	public IEnumerator SetEyelidState( string toState, float speed )
	{
		// Clearing this flag holds off following and Blink until the lids arrive. A name outside
		// the three cases moves nothing but still sets the flag back.
		Statics.eyeStateFinished = false;
		switch (toState)
		{
			case "Default":
				{
					yield return StartCoroutine_Auto(RotateEyelidsTo(defaultState, speed));
					break;
				}
			
			case "Open":
				{
					yield return StartCoroutine_Auto(RotateEyelidsTo(openState, speed));
					break;
				}
			
			case "Closed":
				{
					yield return StartCoroutine_Auto(RotateEyelidsTo(closedState, speed));
					break;
				}
			
		}
		Statics.eyeStateFinished = true;
	}
	
	public IEnumerator RotateEyelidsTo( EyeState toState, float speed )
	{
		float lerp = 0.0f;
		float startingRotUp = eyelidUpEulerRot.z;
		float startingRotDown = eyelidDownEulerRot.z;
		float startingSlopeUp = eyelidUpEulerRot.x;
		float startingSlopeDown = eyelidDownEulerRot.x;
		eyeClosed = false;
		// A poke, stopWhiles or a mouth release ends the move early, but currentState is still set
		// to the target afterward.
		while (!(lerp >= 1) && !eyePoked && !Statics.stopWhiles && !Statics.mouthReleaseSequenceInProgress)
		{
			// lerp can pass 1 on the last frame. Mathf.LerpAngle clamps it, so the lids land
			// exactly on the target.
			lerp += Time.deltaTime * speed;
			if (toState.upperFollow)
			{
				eyelidUpEulerRot.z = Mathf.LerpAngle(startingRotUp, -ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z) + toState.eyelidRots.x, lerp);
			}
			else
			{
				eyelidUpEulerRot.z = Mathf.LerpAngle(startingRotUp, toState.eyelidRots.x, lerp);
			}
			eyelidUpEulerRot.x = Mathf.LerpAngle(startingSlopeUp, toState.eyelidRots.z, lerp);
			if (toState.lowerFollow)
			{
				eyelidDownEulerRot.z = Mathf.LerpAngle(startingRotDown, ClampAngle(eyeball.localEulerAngles.x, xRotMin, xRotMax, eyeball.localEulerAngles.z) + toState.eyelidRots.y, lerp);
			}
			else
			{
				eyelidDownEulerRot.z = Mathf.LerpAngle(startingRotDown, toState.eyelidRots.y, lerp);
			}
			eyelidDownEulerRot.x = Mathf.LerpAngle(startingSlopeDown, toState.eyelidRots.w, lerp);
			yield return null;
		}
		currentState = toState;
	}
	
	public IEnumerator Blink( int numberOfBlinks, float blinkingSpeed )
	{
		Statics.blinking = true;
		for (int blinkNo = 1; blinkNo <= numberOfBlinks; blinkNo++)
		{
			if (Statics.eyeStateFinished && !Statics.mouthReleaseSequenceInProgress && !eyePoked)
			{
				StartCoroutine_Auto(WiggleEye(3f, 0.2f));
				yield return StartCoroutine_Auto(CloseEye(blinkingSpeed));
			}
			if (Statics.eyeStateFinished && !Statics.stopWhiles && !Statics.mouthReleaseSequenceInProgress && !eyePoked)
			{
				yield return StartCoroutine_Auto(RotateEyelidsTo(currentState, blinkingSpeed));
			}
		}
		Statics.blinking = false;
	}
	
	public  void  MoveEyelids( Vector3 moveEyelidVector, float multiplier, float rotationAmt, Vector2 screenDragVector )
	{
		// The first call after a poke only picks the lid Node and places the limiter. Later calls
		// move that node with the drag. Both paths depend on SetVars and Start having run.
		if (eyePoked && eyeStretched)
		{
			limit_Eyes.transform.position = new Vector3(transform.position.x, limit_Eyes.transform.position.y, limit_Eyes.transform.position.z);
			limit_Eyes.transform.position = new Vector3(limit_Eyes.transform.position.x, transform.position.y, limit_Eyes.transform.position.z);
			stretchedLidScript.MoveNode(moveEyelidVector, multiplier, rotationAmt);
		}
		if (!eyeStretched)
		{
			// A positive vertical drag picks the upper lid and points the limiter's right axis
			// down. Zero or a negative drag picks the lower lid with the right axis up.
			if (!(screenDragVector.y <= 0))
			{
				stretchedLidScript = eyelidStretchUpScript;
				limit_Eyes.transform.localScale = Vector3.one * upperLimiterScale;
				limit_Eyes.transform.position = new Vector3(transform.position.x, limit_Eyes.transform.position.y, limit_Eyes.transform.position.z);
				limit_Eyes.transform.position = new Vector3(limit_Eyes.transform.position.x, transform.position.y, limit_Eyes.transform.position.z);
				limit_Eyes.transform.right = -Vector3.up;
			}
			else if (!(screenDragVector.y > 0))
			{
				stretchedLidScript = eyelidStretchDownScript;
				limit_Eyes.transform.localScale = Vector3.one * lowerLimiterScale;
				limit_Eyes.transform.position = new Vector3(transform.position.x, limit_Eyes.transform.position.y, limit_Eyes.transform.position.z);
				limit_Eyes.transform.position = new Vector3(limit_Eyes.transform.position.x, transform.position.y, limit_Eyes.transform.position.z);
				limit_Eyes.transform.right = Vector3.up;
			}
			eyeStretched = true;
		}
	}
	
	public  void  ReleaseEyeStretch( float speed )
	{
		if (eyePoked && eyeStretched)
		{
			StartCoroutine_Auto(stretchedLidScript.ReleaseEyeStretch(speed));
			StartCoroutine_Auto(WiggleEye(2f, 0.7f));
		}
	}
	
	public  void  PokeEye( float pokingSpeed )
	{
		float pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		// Each call toggles the poke. The first call closes the eye and increments the shared
		// count. The next reopens to currentState and decrements it.
		if (!eyePoked)
		{
			SoundManager.PlaySFX(SoundManager.Load(RuntimeServices.op_Addition(Statics.monsterAudioDef, "_Oi")), 1f, pitch);
			eyePoked = true;
			StartCoroutine_Auto(CloseEye(pokingSpeed));
			Statics.pokedEyes++;
		}
		else
		{
			// Integer Random.Range excludes its upper bound, so this is 1 or 2, choosing between
			// the two sounds evenly.
			int randomSfx = UnityEngine.Random.Range(1, 3);
			if (randomSfx == 1)
				SoundManager.PlaySFX(SoundManager.Load("popup_open_01_unpoke"), 1f, pitch);
			else
				SoundManager.PlaySFX(SoundManager.Load("popup_open_02_unpoke"), 1f, pitch);
			eyePoked = false;
			StartCoroutine_Auto(RotateEyelidsTo(currentState, pokingSpeed));
			Statics.pokedEyes--;
		}
	}
	
	public IEnumerator CloseEye( float closeSpeed )
	{
		((Node)eyelidStretcherUp.GetComponent(typeof(Node))).SetOriginalPos();
		((Node)eyelidStretcherDown.GetComponent(typeof(Node))).SetOriginalPos();
		// While eyeClosing is set, following stops as the lids move to fully shut: upper z 180,
		// lower z 0, both slopes 0.
		eyeClosing = true;
		float lerp = 0.0f;
		float startingRotUp = eyelidUpEulerRot.z;
		float startingRotDown = eyelidDownEulerRot.z;
		float startingSlopeUp = eyelidUpEulerRot.x;
		float startingSlopeDown = eyelidDownEulerRot.x;
		// An unpoke before the lids close stops the closing.
		while (!(lerp >= 1) && eyePoked && !Statics.stopWhiles)
		{
			lerp += Time.deltaTime * closeSpeed;
			eyelidUpEulerRot.z = Mathf.LerpAngle(startingRotUp, 180f, lerp);
			eyelidUpEulerRot.x = Mathf.LerpAngle(startingSlopeUp, 0f, lerp);
			eyelidDownEulerRot.z = Mathf.LerpAngle(startingRotDown, 0f, lerp);
			eyelidDownEulerRot.x = Mathf.LerpAngle(startingSlopeDown, 0f, lerp);
			yield return null;
		}
		eyeClosing = false;
		// The eye counts as closed only if it is still poked when the loop ends.
		eyeClosed = eyePoked;
	}
	
	public  void  SetVars()
	{
		eyelidStretchUpScript = (Node)eyelidStretcherUp.GetComponent(typeof(Node));
		eyelidStretchDownScript = (Node)eyelidStretcherDown.GetComponent(typeof(Node));
		eyelidStretchUpScript.myEye = this;
		eyelidStretchDownScript.myEye = this;
	}
	
	public  void  Main()
	{
	}
	
	public bool setStates;
	
	public bool debugging;
	
	public string eyeSide;
	
	public float xRotMin;
	
	public float xRotMax;
	
	public float yRotMin;
	
	public float yRotMax;
	
	public Transform eyeball;
	
	public Transform eyelidUp;
	
	public Transform eyelidDown;
	
	public Transform eyelidStretcherUp;
	
	public Transform eyelidStretcherDown;
	
	public EyeState defaultState;
	
	public EyeState openState;
	
	public EyeState closedState;
	
	public EyeState currentState;
	
	public bool eyePoked;
	
	public bool eyeStretched;
	
	private Node eyelidStretchUpScript;
	
	private Node eyelidStretchDownScript;
	
	private Node stretchedLidScript;
	
	private GameObject limit_Eyes;
	
	private GameObject limit_Eyes_Small;
	
	private InputController inputController;
	
	public float upperLimiterScale;
	
	public float lowerLimiterScale;
	
	private bool eyeClosing;
	
	private bool eyeClosed;
	
	private Vector3 initialLocalScale;
	
	public List<GameObject> myHidingPlaces;
	
	public AnimationCurve eyeWiggleX;
	
	public AnimationCurve eyeWiggleY;
	
	public GameObject[] eyelidMeshes;
	
	public int myIndex;
	
	/// <summary>
	/// Buffered lid angles: y is refreshed from the transform each Update, x and z come from states
	/// and coroutines, and LateUpdate applies them.
	/// </summary>
	private Vector3 eyelidUpEulerRot;
	
	private Vector3 eyelidDownEulerRot;
	
	private Vector3 relativeLimiterPos;
}
