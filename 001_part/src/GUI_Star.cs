/*
 * Builds one star slot and the row of bug figures attached to it. DefineVars finds the star
 * sprite, glow and particle children by name. OnEnable puts them in a dim, idle state, and
 * StarGained lights them up. SetAwardedBugsGraphics lays out bugs from one of five Statics lists
 * chosen by starNo, while SetCaughtBugsGraphics spawns this playthrough's caught bugs instead.
 * AwardBugs copies the spawned bugs into UberManager's shared lists, and myAwardedBugs is the list
 * all these methods share until DeleteMyBugs destroys and empties it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GUI_Star : MonoBehaviour
{
    /// <summary>
    /// Chooses which Statics.bugsStar_ list SetAwardedBugsGraphics uses; 0 makes Start and OnEnable
    /// skip all setup.
    /// </summary>
    public int starNo;
    public GameObject myStar;
    public UIPlayTween myStarTween;
    public GameObject myGlow;
    public ParticleSystem myParticle;
    public float bugStartVert;
    public float bugsOffset;
    public List<GameObject> myAwardedBugs;
    private bool varsDefined;

    public GUI_Star()
    {
        // These are only defaults, and values saved on the component replace them; with these
        // values, full rows are spaced 19.5 units apart on both axes.
        this.bugStartVert = -49.55f;
        this.bugsOffset = 19.5f;
    }

    public virtual void Start()
    {
        if (this.starNo > 0)
            this.DefineVars();
    }

    public virtual void OnEnable()
    {
        if (this.starNo > 0)
        {
            // Resets the star to its unearned look on every enable: grey at half alpha, tweens
            // off, scale one, glow and particles hidden. StarGained therefore always starts from
            // the same state.
            this.DefineVars();
            ((UIWidget) this.myStar.GetComponent(typeof (UIWidget))).color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            ((TweenScale) this.myStar.GetComponent(typeof (TweenScale))).enabled = false;
            ((TweenAlpha) this.myStar.GetComponent(typeof (TweenAlpha))).enabled = false;
            this.myStar.transform.localScale = Vector3.one;
            this.myStarTween.enabled = false;
            this.myParticle.gameObject.SetActive(false);
            this.myGlow.SetActive(false);
        }
    }

    public virtual void DefineVars()
    {
        if (!this.varsDefined)
        {
            // Transform.Find with a plain name checks direct children only, so these children must
            // exist; the found objects overwrite any values assigned in the inspector.
            this.myStar = this.transform.Find("Sprt_Star").gameObject;
            this.myStarTween = (UIPlayTween) this.myStar.GetComponent(typeof (UIPlayTween));
            this.myGlow = this.transform.Find("ScoreGlow").gameObject;
            this.myParticle = (ParticleSystem) this.transform.Find("StarParticle").gameObject.GetComponent(typeof (ParticleSystem));
        }
    }

    public virtual void StarGained()
    {
        ((UIWidget) this.myStar.GetComponent(typeof (UIWidget))).color = new Color(1f, 1f, 1f, 0.5f);
        this.myStarTween.enabled = true;
        this.myStarTween.Play(true);
        this.myGlow.SetActive(true);
        // Stopping the effect before reactivating and playing it restarts the particles from the
        // beginning, even if they were already running.
        this.myParticle.Stop();
        this.myParticle.gameObject.SetActive(true);
        this.myParticle.Play();
        // Raises each awarded bug's Transparent value from its creation value (0.6, or 0 for
        // caught bugs) to 1.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.myAwardedBugs);
        while (enumerator.MoveNext())
        {
            GameObject myBug = (GameObject) enumerator.Current;
            ((Bug) myBug.GetComponent(typeof (Bug))).Transparent(1f);
            UnityRuntimeServices.Update(enumerator, myBug);
        }
    }

    public virtual void SetAwardedBugsGraphics()
    {
        // Clear only drops references, so bug objects from an earlier call stay in the scene
        // unless DeleteMyBugs ran first.
        this.myAwardedBugs.Clear();
        GameObject myBugObj = null;
        Bug myBug = null;
        int row = 1;
        float horzOffset = -this.bugsOffset;
        List<BugSpecies> bugsToSpawn = null;
        if (this.starNo == 1)
            bugsToSpawn = Statics.bugsStar_1;
        if (this.starNo == 2)
            bugsToSpawn = Statics.bugsStar_2;
        if (this.starNo == 3)
            bugsToSpawn = Statics.bugsStar_3;
        if (this.starNo == 4)
            bugsToSpawn = Statics.bugsStar_4;
        if (this.starNo == 5)
            bugsToSpawn = Statics.bugsStar_5;
        // starNo must be 1 to 5 for bugsToSpawn to be set. The count is rounded down to a multiple
        // of three, giving the bugs that fill whole rows of three. For 7 bugs, 7 / 3 = 2 in
        // integer division, so 6 bugs fill two rows and onLastRow is 1.
        int maxBugsInARow = (int) (Mathf.Floor((float) (bugsToSpawn.Count / 3)) * 3f);
        int onLastRow = bugsToSpawn.Count - maxBugsInARow;
        for (int i = 1; i <= maxBugsInARow; i++)
        {
            myBugObj = BugsManager.CreateBug(this.transform.position, bugsToSpawn[i - 1], true);
            UberManager.SetLayerRecursively(myBugObj, Layers.GuiBugs.GetHashCode());
            myBugObj.transform.parent = this.transform;
            if (bugsToSpawn.Count > 1)
            {
                // With the defaults, a full row places bugs at x = -19.5, 0 and 19.5. Row r sits
                // at y = bugStartVert - bugsOffset * (r - 1), so rows 1 and 2 land at -49.55 and
                // -69.05.
                myBugObj.transform.localScale = Vector3.one * 16f;
                Vector3 bugPos = myBugObj.transform.localPosition;
                bugPos.x = horzOffset;
                bugPos.y = this.bugStartVert - this.bugsOffset * (row - 1);
                myBugObj.transform.localPosition = bugPos;
                horzOffset += this.bugsOffset;
            }
            else
            {
                myBugObj.transform.localScale = Vector3.one * 32f;
                Vector3 bugPos = myBugObj.transform.localPosition;
                bugPos.x = 0f;
                bugPos.y = this.bugStartVert - this.bugsOffset * 2f;
                myBugObj.transform.localPosition = bugPos;
            }
            // Integer division gives 3 only at the third bug of the current row (i = 3 with row 1,
            // i = 6 with row 2). That starts the next row and resets x to the left slot.
            if (i / row == 3)
            {
                ++row;
                horzOffset = -this.bugsOffset;
            }
            myBug = (Bug) myBugObj.GetComponent(typeof (Bug));
            myBug.WingsVisible(false);
            myBug.SetParticles(0.2f);
            myBug.SetAsGuiBug();
            myBug.Requeue(5000);
            myBug.Transparent(0.6f);
            this.myAwardedBugs.Add(myBugObj);
        }
        if (onLastRow > 0)
        {
            // A single leftover bug is centred at x = 0, and two leftovers sit at -9.75 and 9.75.
            // With 7 bugs, row is already 3 here, so the leftover bug sits at y = -88.55.
            if (onLastRow == 1)
                horzOffset = 0.0f;
            else
                horzOffset = -this.bugsOffset / 2f;
            for (int i = maxBugsInARow + 1; i <= maxBugsInARow + onLastRow; i++)
            {
                myBugObj = BugsManager.CreateBug(this.transform.position, bugsToSpawn[i - 1], true);
                UberManager.SetLayerRecursively(myBugObj, Layers.GuiBugs.GetHashCode());
                myBugObj.transform.parent = this.transform;
                if (bugsToSpawn.Count > 1)
                {
                    myBugObj.transform.localScale = Vector3.one * 16f;
                    Vector3 bugPos = myBugObj.transform.localPosition;
                    bugPos.x = horzOffset;
                    bugPos.y = this.bugStartVert - this.bugsOffset * (row - 1);
                    myBugObj.transform.localPosition = bugPos;
                    horzOffset += this.bugsOffset;
                }
                else
                {
                    // This branch is used when the list holds exactly one bug: there are no full
                    // rows, so that bug is drawn at double size at y = -59.3 with the defaults.
                    myBugObj.transform.localScale = Vector3.one * 32f;
                    Vector3 bugPos = myBugObj.transform.localPosition;
                    bugPos.x = 0f;
                    bugPos.y = this.bugStartVert - this.bugsOffset / 2f;
                    myBugObj.transform.localPosition = bugPos;
                }
                myBug = (Bug) myBugObj.GetComponent(typeof (Bug));
                myBug.WingsVisible(false);
                myBug.SetParticles(0.2f);
                myBug.SetAsGuiBug();
                myBug.Requeue(5000);
                myBug.Transparent(0.6f);
                this.myAwardedBugs.Add(myBugObj);
            }
        }
    }

    public virtual void SetCaughtBugsGraphics()
    {
        this.myAwardedBugs.Clear();
        GameObject myBugObj = null;
        Bug myBug = null;
        // Caught bugs are all stacked at the local origin and start with Transparent 0. Unlike
        // SetAwardedBugsGraphics, this method registers them itself through AwardBugs.
        for (int i = 0; i < UberManager.caughtInPlaythrough.Count; i++)
        {
            myBugObj = BugsManager.CreateBug(this.transform.position, UberManager.caughtInPlaythrough[i], true);
            UberManager.SetLayerRecursively(myBugObj, Layers.GuiBugs.GetHashCode());
            myBugObj.transform.parent = this.transform;
            myBugObj.transform.localScale = Vector3.one * 32f;
            Vector3 bugPos = myBugObj.transform.localPosition;
            bugPos.x = 0f;
            bugPos.y = 0f;
            myBugObj.transform.localPosition = bugPos;
            myBug = (Bug) myBugObj.GetComponent(typeof (Bug));
            myBug.WingsVisible(false);
            myBug.SetParticles(0.2f);
            myBug.SetAsGuiBug();
            myBug.Requeue(5000);
            myBug.Transparent(0.0f);
            this.myAwardedBugs.Add(myBugObj);
        }
        this.AwardBugs();
    }

    public virtual void AwardBugs()
    {
        // Appends on every call without checking for entries already present, so calling it twice
        // for the same bugs records them twice.
        for (int i = 0; i < this.myAwardedBugs.Count; i++)
        {
            BugSpecies mySpecies = ((Bug) this.myAwardedBugs[i].GetComponent(typeof (Bug))).mySpeciesDef;
            UberManager.awardedBugsGos.Add(this.myAwardedBugs[i]);
            UberManager.awardedSpecies.Add(mySpecies);
            UberManager.AddToTotalBugs(mySpecies);
        }
    }

    public virtual void DeleteMyBugs()
    {
        for (int index = 0; index < this.myAwardedBugs.Count; ++index)
        {
            // Each slot is nulled before Destroy, which removes the object at the end of the
            // frame. References already copied into UberManager.awardedBugsGos stay there.
            UnityEngine.Object awardedBug = this.myAwardedBugs[index];
            this.myAwardedBugs[index] = null;
            UnityEngine.Object.Destroy(awardedBug);
        }
        this.myAwardedBugs.Clear();
    }
}
