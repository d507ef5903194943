/*
 * Applies one monster's look to the rig (polyp hats and physics, eyelid and eye materials, which
 * eyes are shown, teeth), resets the controller and the shared Statics flags to a start state, and
 * switches between view modes: foot search, head search, default, customization and item use. Each
 * view switch lowers the shared Statics.canControl counter, sets the GUI view, behaviour and
 * camera target, and, if Statics.stopWhiles is still clear, sets the colliders and raises the
 * counter again. The head and foot searches first wait for the camera move to finish. AnimateNode
 * and NudgeAnimatedNode scrub a node's animation by a swipe amount and start a search behaviour
 * once the animation passes animNodeBeginSearch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

public partial class MonsterController
{
    /// <summary>
    /// Every hat transform is added to dynamicPolyp.m_Exclusions, even when the hat is hidden. Each
    /// hat is shown with the given mesh, material and offset only when both the mesh and the
    /// material are present; otherwise every hat is deactivated.
    /// </summary>
    public virtual void SetPolypHats(Mesh polypHatMesh, float polypHatOffset, Material polypHatMat)
    {
        foreach (GameObject hat in polypHats)
        {
            dynamicPolyp.m_Exclusions.Add(hat.transform);

            // UnityEngine.Object converts to false when null or destroyed, so a missing mesh or
            // material hides the hats instead of throwing.
            if (polypHatMesh && polypHatMat)
            {
                hat.SetActive(true);
                (((MeshFilter)hat.GetComponent(typeof(MeshFilter))).mesh) = polypHatMesh;
                hat.renderer.material = polypHatMat;
                ((PolypHatOffset)hat.GetComponent(typeof(PolypHatOffset))).SetHatOffset(polypHatOffset);
            }
            else
            {
                hat.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Coroutine that scales each polyp root, copies the stiffness and gravity, and places the
    /// head. It enables the dynamics and calls SetupParticles only after one yielded frame, so this
    /// happens after the transform changes above. defaultPolypForce then stores the gravity as it
    /// stands after setup.
    /// </summary>
    public virtual IEnumerator SetMonsterPolypDynamics(PolypDynamics polypDynamics, Vector3 headLocalOffset, float polypsGrowth)
    {
        if (polypParents.Count > 0)
        {
            foreach (Transform polypParent in polypParents)
            {
                // Enumerating a Transform yields only its direct children, so deeper descendants
                // keep their scale. A growth of 0.5 gives each root a scale of (0.5, 0.5, 0.5).
                foreach (Transform polypRoot in polypParent)
                {
                    polypRoot.localScale = (Vector3.one * polypsGrowth);
                }
            }
        }
        dynamicPolyp.m_Stiffness = polypDynamics.m_Stiffness;
        dynamicPolyp.m_Gravity = polypDynamics.m_Gravity;

        // localPosition is a struct, so it is copied, edited and written back. The x value is a
        // fixed base plus headLocalOffset.x; an offset x of 0.2 gives -3.57643.
        Vector3 headPos = head.localPosition;
        headPos.x = (-3.77643f) + headLocalOffset.x;
        head.localPosition = headPos;
        Statics.headLocalOffset = headLocalOffset;

        // The position is read again after the x write, so setting y keeps the new x; z is never
        // changed.
        headPos = head.localPosition;
        headPos.y = headLocalOffset.y;
        head.localPosition = headPos;
        yield return null;
        dynamicPolyp.enabled = true;
        dynamicPolyp.SetupParticles();

        // defaultPolypForce is read after SetupParticles, so it holds the gravity copied from
        // polypDynamics.
        defaultPolypForce = dynamicPolyp.m_Gravity;
        yield break;
    }

    /// <summary>
    /// The suffix is "Low" only when the screen height is below the GUI's HD limit and
    /// GUI_Control.quality is "Low". For example, height 720, limit 1080 and quality "Low" give
    /// "Low"; any other quality gives "High".
    /// </summary>
    public virtual void SetMonsterEyelidMtl(Material toMaterial)
    {
        string resolutionSuffix = "High";
        int HDlimit = ((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).HDresLimit;
        if (Screen.height >= HDlimit) resolutionSuffix = "High";
        else resolutionSuffix = "Low";
        if (GUI_Control.quality != "Low") resolutionSuffix = "High";

        // The monster id is padded to two digits, so monster 7 with "High" loads
        // "eyelid_07_clr_High". Resources.Load returns null for a missing path, which leaves the
        // texture unset.
        string monsterIDSuffix = UberManager.loadedMonster.ToString("00");
        string toLoad = "eyelid_" + monsterIDSuffix + "_clr_" + resolutionSuffix;
        // The passed material itself is changed and then given to every eyelid renderer, so all
        // eyelids share one material.
        toMaterial.mainTexture = (Texture)Resources.Load(toLoad);
        toMaterial.color = Color.white;

        foreach (GameObject monsterEyelidMesh in monsterEyelidMeshes)
        {
            monsterEyelidMesh.renderer.material = toMaterial;
        }
    }

    /// <summary>
    /// The same material is stored here and in the static AutoDilate.monsterEyeMtl, and every
    /// eyeball gets it, so a later change to _Dilation on it reaches all eyes. It starts at 1.6.
    /// </summary>
    public virtual void SetMonsterEyeMtl(Material toMaterial)
    {
        monsterEyeMtl = toMaterial;
        monsterEyeMtl.SetFloat("_Dilation", 1.6f);
        AutoDilate.monsterEyeMtl = toMaterial;

        foreach (Transform eyeball in eyeballs)
        {
            eyeball.gameObject.renderer.material = monsterEyeMtl;
        }
    }

    /// <summary>
    /// All eyes are hidden first. Each definition then turns on every eye whose eyeSide matches it.
    /// Two definitions for the same side run the setup twice and add that eye's hiding places to
    /// hideAndSeek.eyeHidingPlaces twice.
    /// </summary>
    public virtual void SetMonsterEyeStates(List<EyesDef> eyesDefs)
    {
        foreach (Eye eyeScript in eyeScripts)
        {
            eyeScript.gameObject.SetActive(false);
        }

        foreach (EyesDef eyesDef in eyesDefs)
        {
            foreach (Eye eyeScript in eyeScripts)
            {
                if (eyeScript.eyeSide == eyesDef.eyeSide)
                {
                    eyeScript.gameObject.SetActive(true);
                    eyeScript.DefineDefaultState(eyesDef.eyeState);
                    StartCoroutine_Auto(eyeScript.SetEyelidState("Default", 200f));

                    foreach (GameObject myHidingPlace in eyeScript.myHidingPlaces)
                    {
                        hideAndSeek.eyeHidingPlaces.Add(myHidingPlace);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns off all teeth, then turns on the ones whose flags are set. Indices 0–3 are upper, 4–7
    /// are lower, and 8 and 9 both follow the fangs flag. A set flag needs the matching index to
    /// exist in teeth, or the access throws.
    /// </summary>
    public virtual void SetMonsterTeeth(TeethState m_teethState)
    {
        foreach (GameObject tooth in teeth)
        {
            tooth.SetActive(false);
        }
        if (m_teethState.upper_1)
            teeth[0].SetActive(true);
        if (m_teethState.upper_2)
            teeth[1].SetActive(true);
        if (m_teethState.upper_3)
            teeth[2].SetActive(true);
        if (m_teethState.upper_4)
            teeth[3].SetActive(true);

        if (m_teethState.lower_1)
            teeth[4].SetActive(true);
        if (m_teethState.lower_2)
            teeth[5].SetActive(true);
        if (m_teethState.lower_3)
            teeth[6].SetActive(true);
        if (m_teethState.lower_4)
            teeth[7].SetActive(true);
        
        if (m_teethState.fangs)
            teeth[8].SetActive(true);
        if (m_teethState.fangs)
            teeth[9].SetActive(true);
    }

    /// <summary>
    /// Returns the controller to its start state. It reads the variables, runs the setup steps,
    /// clears the shared Statics flags, sets the default collider layout, restarts the animations
    /// and coroutines, updates the debug markers and restores the main light.
    /// </summary>
    public virtual void Reset()
    {
        // canControl is a counter, not a flag; this method lowers it without raising it again.
        Statics.canControl -= 1;
        Statics.eyeTgt = eyeTgt;
        GetVars();
        SetupMouth();
        SetupEyes();
        SetupJaw();
        SetupPolyps();
        SetupFeet();
        inputController.SetVars();

        monsterReady = false;
        Statics.pauseBehaviours = false;
        Statics.playingFullAnimation = false;
        Statics.totalAnimationLerp = 0;
        Statics.blinkAllowedDuringAnim = 0;
        Statics.finishedPlay = false;
        Statics.stopFullAnimation = false;
        Statics.neekoDiscoPaused = false;
        Statics.thunderTrue = false;
        Statics.neekoDiscoDancing = false;
        Statics.dragTriggered = false;
        Statics.dragging = false;
        Statics.stopEyeTgting = true;
        Statics.stopHeadOffsetTgting = true;
        Statics.stopJawTgting = true;
        Statics.eyesBrowsing = false;
        Statics.playingBehaviours = false;
        Statics.pokedEyes = 0;
        Statics.headIndependent = false;
        Statics.rotateCam = false;
        Statics.rotateCamOnDemand = false;
        Statics.rotateCamToDefault = false;
        Statics.headFollowEyes = true;
        Statics.stopHeadStraighteningUp = true;
        Statics.stopHeadTgting = true;
        Statics.stopBlendLerp = true;
        Statics.stopHeadSwingChange = true;
        Statics.stopDilatingPupils = true;
        Statics.animatingNode = false;
        Statics.clickedNode = false;
        Statics.tongueIn = false;
        Statics.stopAnimatingTongue = true;
        Statics.headSearchMode = false;
        Statics.feetSearchMode = false;
        Statics.bugHunt = 0;
        Statics.animNodeSearch = false;
        Statics.animNodeBeganSearch = false;
        Statics.bugJumping = false;
        Statics.retargetingHeadY = false;
        // stopFullAnimation was already set to false above; this later line leaves it true.
        Statics.stopFullAnimation = true;
        Statics.eatingPepper = false;
        Statics.raining = false;
        Statics.colorCooldownInProgress = false;
        Statics.mouthOpening = false;
        // The current head offset, head swing and belly x become the new initial values.
        initialHeadOffset = headOffsetAmt;
        initialHeadSwing = headSwingInfluence;
        initialBellyPos = belly.localPosition.x;
        ignoreEyeRelease = false;

        // This matches the collider layout that GoToDefaultSearch sets, except that the belly
        // collider and the feet search triggers are not touched here.
        head.collider.enabled = true;
        foreach (MeshCollider headSwiper in headSwipers)
        {
            headSwiper.enabled = false;
        }
        feetReturner.enabled = false;
        foreach (BoxCollider trunkReturner in feetTrunkReturners)
        {
            trunkReturner.enabled = false;
        }
        mouthCloser.enabled = false;
        mouthOpener.enabled = true;

        EnableHandsColliders(true);
        EnableEyesColliders(true);
        EnableLipsColliders(true);
        EnablePolypColliders(false);
        EnableMouthCavityColliders(false);
        EnableFeetColliders(false);
        EnableBodyColliders(true);

        ((HeadTarget)head_eye_tgt.GetComponent(typeof(HeadTarget))).SetVars();

        // The clips are set up and any playing clip is stopped before the startup animation
        // coroutine starts.
        SetAnimations();
        monsterAnimation.Stop();
        StartCoroutine_Auto(SetStartupAnimations());

        monsterBehaviour = (MonsterBehaviour)gameObject.GetComponent(typeof(MonsterBehaviour));
        if (playIdle)
            StartCoroutine_Auto(RandomBehaviour(5f));

        StartCoroutine_Auto(EyeNoise());

        if (debuggingControl)
        {
            debugControlSphere.SetActive(true);
            // This puts canControlLastTime one below the current counter, so the two differ right
            // after a reset.
            canControlLastTime = Statics.canControl - 1;
        }
        else
        {
            debugControlSphere.SetActive(false);
        }

        if (debuggingBehaviourPlay)
        {
            debugBhvSphere.SetActive(true);
            // The current pause state is recorded. The marker shows debugMat2 while behaviours run
            // and debugMat3 while they are paused.
            pauseBehavioursLastTime = Statics.pauseBehaviours;
            if (!Statics.pauseBehaviours)
                debugBhvSphere.renderer.material = debugMat2;
            else
                debugBhvSphere.renderer.material = debugMat3;
        }
        else
        {
            debugBhvSphere.SetActive(false);
        }

        StopXray();
        Statics.xRayTrue = false;

        // The UberManager is found by object name. The main light goes back to its default
        // intensity and to white, and mainLightIntensityWas keeps that default.
        UberManager uberManager = ((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager)));
        mainLightIntensityWas = uberManager.mainLightDefaultIntensity;
        uberManager.mainLight.intensity = mainLightIntensityWas;
        uberManager.mainLight.color = Color.white;
    }

    /// <summary>
    /// Coroutine that pauses behaviours, hides the GUI and waits for the camera to reach the foot's
    /// static target. Only side "L" or "R" chooses a foot GUI view and tutorial step. laughCount is
    /// reset on every path.
    /// </summary>
    public virtual IEnumerator GoToFootSearch(FootInfo footInfo)
    {
        Statics.canControl -= 1;
        OpenPokedEyes();
        Statics.pauseBehaviours = true;
        monsterBehaviour.SetBehaviour("FootSearchBhv");
        guiControl.SwitchGuiViewToNone();
        yield return StartCoroutine_Auto(camTarget.MoveOnDemand(footInfo.myCamStaticTarget, smoothCurve, false));
        if (footInfo.side == "L")
        {
            guiControl.SwitchGuiViewToFootL();
            if (Statics.tutorialActive)
                ((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneFootLTut();
        }
        else if (footInfo.side == "R")
        {
            guiControl.SwitchGuiViewToFootR();
            if (Statics.tutorialActive)
                ((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneFootRTut();
        }
        // This check runs after the camera wait. If stopWhiles is set, the colliders stay as they
        // were and the canControl decrement from the start stays in effect.
        if (!Statics.stopWhiles)
        {
            head.collider.enabled = false;
            foreach (MeshCollider headSwiper in headSwipers)
            {
                headSwiper.enabled = false;
            }
            feetReturner.enabled = true;
            foreach (BoxCollider trunkReturner in feetTrunkReturners)
            {
                trunkReturner.enabled = true;
            }
            Statics.canControl += 1;
            Statics.feetSearchMode = true;
            EnableFeetSearchs(false);
            // Only the chosen foot's colliders are left active. The feet search triggers are
            // turned off, and the feet and trunk returners are turned on.
            IsolateColliders(footInfo.myColliders, true);
        }
        laughCount = 0;
        yield break;
    }

    public virtual IEnumerator GoToHeadSearch()
    {
        // During the scripted tutorial, head search is refused until the armpit bug has been
        // hunted; only laughCount is reset.
        if (Statics.scriptedTutorialActive && !Statics.huntedArmpitTutBug)
        {
            laughCount = 0;
            yield break;
        }
        // The rotation colliders stay off during head search. GoToDefaultSearch and
        // GoToCustomizationView turn them back on.
        Statics.canControl -= 1;
        foreach (GameObject rotationCollider in rotationColliders)
        {
            rotationCollider.collider.enabled = false;
        }
        OpenPokedEyes();
        Statics.pauseBehaviours = true;
        monsterBehaviour.SetBehaviour("HeadSearchBhv");
        guiControl.SwitchGuiViewToNone();
        // staticCamTargets[1] is the head view target; the other views use index 0.
        yield return StartCoroutine_Auto(camTarget.MoveOnDemand(staticCamTargets[1], smoothCurve, false));
        if (!Statics.stopWhiles)
        {
            // The polyp dynamics are turned off while searching the head, and only the polyp
            // colliders are left active. The default, customization and item views turn the
            // dynamics back on.
            dynamicPolyp.enabled = false;
            head.collider.enabled = false;
            foreach (MeshCollider headSwiper in headSwipers)
            {
                headSwiper.enabled = true;
            }
            Statics.canControl += 1;
            Statics.headSearchMode = true;
            IsolateColliders(polyps, true);
            guiControl.SwitchGuiViewToHead();
        }
        // The tutorial step is marked done even when stopWhiles skipped the collider setup.
        if (Statics.tutorialActive)
            ((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneHeadTut();

        laughCount = 0;
        yield break;
    }

    /// <summary>
    /// Moves the gravity from its current value to toForce along smoothCurve. lerp grows by
    /// deltaTime × speed each frame, so speed 2 takes about half a second. The last frame may read
    /// the curve just above 1. With a speed of zero or less, the loop ends only when
    /// Statics.stopWhiles is set.
    /// </summary>
    public virtual IEnumerator ChangePolypForces(Vector3 toForce, float speed)
    {
        Vector3 initialForce = dynamicPolyp.m_Gravity;
        float lerp = 0;
        while (lerp <= 1 && !Statics.stopWhiles)
        {
            lerp += Time.deltaTime * speed;
            float curveLerp = smoothCurve.Evaluate(lerp);
            dynamicPolyp.m_Gravity = Vector3.Slerp(initialForce, toForce, curveLerp);
            yield return null;
        }
    }

    /// <summary>
    /// Sets the default behaviour and waits one frame. It then starts the camera move without
    /// waiting for it, unlike the head and foot searches. Every collider group, the belly collider
    /// and the feet search triggers go back to the default layout.
    /// </summary>
    public virtual IEnumerator GoToDefaultSearch(bool checkIfShouldLookAtCam)
    {
        Statics.canControl -= 1;
        foreach (GameObject rotationCollider in rotationColliders)
        {
            rotationCollider.collider.enabled = true;
        }
        Statics.pauseBehaviours = false;
        guiControl.SwitchGuiViewToNone();
        monsterBehaviour.SetBehaviour("DefaultBhv");
        yield return null;
        StartCoroutine_Auto(camTarget.MoveOnDemand(staticCamTargets[0], smoothCurve, false));
        if (!Statics.stopWhiles)
        {
            dynamicPolyp.enabled = true;
            head.collider.enabled = true;
            foreach (MeshCollider headSwiper in headSwipers)
            {
                headSwiper.enabled = false;
            }
            feetReturner.enabled = false;
            foreach (BoxCollider trunkReturner in feetTrunkReturners)
            {
                trunkReturner.enabled = false;
            }
            Statics.canControl += 1;
            Statics.headSearchMode = false;
            Statics.feetSearchMode = false;

            EnableHandsColliders(true);
            EnableEyesColliders(true);
            EnableLipsColliders(true);
            EnablePolypColliders(false);
            EnableMouthCavityColliders(false);
            EnableFeetColliders(false);
            EnableBodyColliders(true);
            EnableBellyCollider(true);
            EnableFeetSearchs(true);

            guiControl.SwitchGuiViewToMain();
            // The optional check asks the main camera's CameraControl whether it should look at
            // the camera.
            if (checkIfShouldLookAtCam)
                ((CameraControl)Camera.main.gameObject.GetComponent(typeof(CameraControl))).CheckIfShouldLookAtCam();
        }
        yield break;
    }

    /// <summary>
    /// Runs in one call, with no waiting. Behaviours are paused, the dance starts, the camera goes
    /// to the default view only if it isn't there yet, and every interactive collider group is
    /// turned off. When stopWhiles is clear, the canControl decrement and increment both happen
    /// inside this call.
    /// </summary>
    public virtual void GoToCustomizationView()
    {
        Statics.canControl -= 1;
        foreach (GameObject rotationCollider in rotationColliders)
        {
            rotationCollider.collider.enabled = true;
        }
        Statics.pauseBehaviours = true;
        guiControl.SwitchGuiViewToNone();
        monsterBehaviour.SetBehaviour("DefaultBhv");
        StartCoroutine_Auto(((MonsterDance)gameObject.GetComponent(typeof(MonsterDance))).StartDance());
        StartCoroutine_Auto(SetCamToDefault());
        if (!Statics.stopWhiles)
        {
            dynamicPolyp.enabled = true;
            head.collider.enabled = false;
            foreach (MeshCollider headSwiper in headSwipers)
            {
                headSwiper.enabled = false;
            }
            feetReturner.enabled = false;
            foreach (BoxCollider trunkReturner in feetTrunkReturners)
            {
                trunkReturner.enabled = false;
            }
            Statics.canControl += 1;
            Statics.headSearchMode = false;
            Statics.feetSearchMode = false;

            EnableHandsColliders(false);
            EnableEyesColliders(false);
            EnableLipsColliders(false);
            EnablePolypColliders(false);
            EnableMouthCavityColliders(false);
            EnableFeetColliders(false);
            EnableBodyColliders(false);
            EnableBellyCollider(false);
            EnableFeetSearchs(false);

            guiControl.SwitchGuiViewToMain();
        }
    }

    /// <summary>
    /// Uses the same collider and GUI layout as GoToDefaultSearch, but leaves the behaviour, the
    /// pause flag and the rotation colliders unchanged. The camera move runs without waiting.
    /// </summary>
    public virtual void GoToItemDefaultUseView(bool checkIfShouldLookAtCam)
    {
        Statics.canControl -= 1;
        guiControl.SwitchGuiViewToNone();
        StartCoroutine_Auto(camTarget.MoveOnDemand(staticCamTargets[0], smoothCurve, false));
        if (!Statics.stopWhiles)
        {
            dynamicPolyp.enabled = true;
            head.collider.enabled = true;
            foreach (MeshCollider headSwiper in headSwipers)
            {
                headSwiper.enabled = false;
            }
            feetReturner.enabled = false;
            foreach (BoxCollider trunkReturner in feetTrunkReturners)
            {
                trunkReturner.enabled = false;
            }
            Statics.canControl += 1;
            Statics.headSearchMode = false;
            Statics.feetSearchMode = false;

            EnableHandsColliders(true);
            EnableEyesColliders(true);
            EnableLipsColliders(true);
            EnablePolypColliders(false);
            EnableMouthCavityColliders(false);
            EnableFeetColliders(false);
            EnableBodyColliders(true);
            EnableBellyCollider(true);
            EnableFeetSearchs(true);

            guiControl.SwitchGuiViewToMain();
            if (checkIfShouldLookAtCam)
                ((CameraControl)Camera.main.gameObject.GetComponent(typeof(CameraControl))).CheckIfShouldLookAtCam();
        }
    }
    /// <summary>
    /// Does nothing if Statics.camAtDefaultPos is set. Otherwise it waits for the move to
    /// staticCamTargets[0]; this is the only call here that passes true as the third argument.
    /// </summary>
    public virtual IEnumerator SetCamToDefault()
    {
        if (!Statics.camAtDefaultPos)
            yield return StartCoroutine_Auto(camTarget.MoveOnDemand(staticCamTargets[0], smoothCurve, true));
        yield break;
    }

    /// <summary>
    /// Scrubs the node forward by itself for nudgeTime seconds with a swipe value that falls from
    /// about 0.055 to 0.005. With nudgeTime 1, at timer 0.5 the value is 0.03. It then waits up to
    /// 0.2 s. Either loop stops as soon as Statics.animatingNode turns true. A nudgeTime of zero or
    /// less skips the first loop, so it never divides by zero.
    /// </summary>
    public virtual IEnumerator NudgeAnimatedNode(AnimatedNode aNode, float nudgeTime)
    {
        Statics.canControl -= 1;
        float timer = nudgeTime;
        while (!Statics.animatingNode && timer > 0)
        {
            timer -= Time.deltaTime;
            AnimateNode(aNode, 0.005f + 0.05f * (timer / nudgeTime));
            yield return null;
        }
        timer = 0.2f;
        while (!Statics.animatingNode && timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
        }
        Statics.canControl += 1;
        // The node is released only if no drag took over during the nudge or the wait.
        if (!Statics.animatingNode)
            StartCoroutine_Auto(ReleaseAnimatedNode(aNode));
        yield break;
    }

    /// <summary>
    /// The first call of a search stops the dance, pauses behaviours and records the node's raising
    /// targets. Every call then plays the clip if needed and moves its normalizedTime by deltaTime
    /// × screenSwipeY × 100, clamped to 0..1. With deltaTime 0.02 and a swipe of 0.01, it moves
    /// forward by 0.02. A negative swipe scrubs backward.
    /// </summary>
    public virtual void AnimateNode(AnimatedNode aNode, float screenSwipeY)
    {
        if (!Statics.animNodeBeganSearch)
        {
            openDanceTimer = 0;
            StartCoroutine_Auto(((MonsterDance)gameObject.GetComponent(typeof(MonsterDance))).StopDance());
            Statics.pauseBehaviours = true;
            Statics.animNodeBeganSearch = true;
            Statics.aNodeTargetsChanged = false;
            // Targets change only for nodes that have an eye target. aNodeTargetsChanged becomes
            // true only when that eye target differs from the stored one.
            if ((bool)aNode.myTargetEye)
            {
                if (Statics.raisingTarget_Eye != aNode.myTargetEye)
                    Statics.aNodeTargetsChanged = true;

                Statics.raisingTarget_Eye = aNode.myTargetEye;
                Statics.raisingTarget_Head = aNode.myTargetHead;
            }
        }
        if (!monsterAnimation.IsPlaying(aNode.myAnimation.name))
            monsterAnimation.Play(aNode.myAnimation.name);

        (monsterAnimation[aNode.myAnimation.name].normalizedTime) = (monsterAnimation[aNode.myAnimation.name].normalizedTime) + Time.deltaTime * screenSwipeY * 100;
        (monsterAnimation[aNode.myAnimation.name].normalizedTime) = Mathf.Clamp((monsterAnimation[aNode.myAnimation.name].normalizedTime), 0f, 1f);
        // Fires once each time the time rises past animNodeBeginSearch. It plays a sound at a
        // pitch from 0.9 to 1.1, switches to the node's behaviour or, if that behaviour is already
        // running, aims the eyes again, and sets the hiding places. animNodeSearch blocks repeats
        // until the time falls back below the threshold.
        if (!Statics.animNodeSearch && !((monsterAnimation[aNode.myAnimation.name].normalizedTime) <= animNodeBeginSearch))
        {
            float pitch = UnityEngine.Random.Range(0.9f, 1.1f);
            SoundManager.PlaySFX(SoundManager.Load(RuntimeServices.op_Addition(Statics.monsterAudioDef, "_Eee")), 1f, pitch);
            // An empty behaviour name skips the behaviour change, but the hiding places and the
            // search flag are still set.
            if (aNode.behaviourName != string.Empty)
            {
                if (monsterBehaviour.currentBehaviour != aNode.behaviourName)
                {
                    monsterBehaviour.SetBehaviour(aNode.behaviourName);
                }
                else if (monsterBehaviour.currentBehaviour == aNode.behaviourName)
                {
                    SetEyesTo(Statics.raisingTarget_Eye);
                }
                // When both conditions hold, the second switch runs last, so the GUI ends up with
                // no view.
                if (Statics.tutorialActive && aNode.behaviourName == "ArmSearchBhv")
                    guiControl.SwitchGuiViewToMain();
                if (!Statics.foundArmpitTutBug && Statics.scriptedTutorialActive && aNode.behaviourName == "ArmSearchBhv")
                    guiControl.SwitchGuiViewToNone();
            }
            hideAndSeek.activeAnimPlaces = aNode.myHidingPlaces;
            Statics.animNodeSearch = true;

            // The unbraced else-if chain belongs to the inner if, so all three tutorial steps
            // apply only while the tutorial is active.
            if (Statics.tutorialActive)
                if (aNode.actionName == "ArmL")
                    ((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneArmLTut();
                else if (aNode.actionName == "ArmR")
                    ((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneArmRTut();
                else if (aNode.actionName == "Tongue")
                    ((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneTongueTut();
            // Arm nodes turn the belly collider on whether or not the tutorial is active.
            if (aNode.actionName == "ArmL" || aNode.actionName == "ArmR")
                EnableBellyCollider(true);
        }
        else
        {
            // Clearing the flag once the time is back at or below the threshold lets the next
            // crossing fire the search again.
            if (Statics.animNodeSearch && !((monsterAnimation[aNode.myAnimation.name].normalizedTime) > animNodeBeginSearch))
                Statics.animNodeSearch = false;
        }
    }
}
