/*
 * Clears bugs from the storage grid and manages the player's coin and gem totals. Each kind of
 * bomb builds a list of Vector2(row, column) coordinates, and CollectBugs clears those cells and
 * fades the bugs out. Bombs caught in a blast go into the shared scheduledBombs list, so
 * StorageBombsExplode detonates them in later waves, each half a second apart. Once no bombs are
 * queued, MoveBugs drops the remaining bugs into the gaps and checks whether a move is left. The
 * Statics control counters are lowered when a collection or bug move starts and raised when it
 * ends, while Statics.movingBugs counts running animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class GUI_Control : MonoBehaviour
{
    /// <summary>
    /// Runs one wave of queued bomb blasts, then starts itself again for the next wave while
    /// scheduledBombs is non-empty. Bombs hit by this wave are queued, not collected, so a chain
    /// goes off one wave at a time. Coordinates are Vector2(row, column), the order CollectBugs
    /// reads them in.
    /// </summary>
    public virtual IEnumerator StorageBombsExplode()
    {
        yield return new WaitForSeconds(0.5f);
        List<Vector2> collectedBugsCoords = new List<Vector2>();
        List<GameObject> theseScheduledBombs = new List<GameObject>();
        GameObject scheduledBomb = null;
        // Snapshots the queue and then empties it, so bombs found during this wave go into
        // scheduledBombs for the next wave rather than into the list being walked.
        IEnumerator pendingIterator = UnityRuntimeServices.GetEnumerator(scheduledBombs);
        while (pendingIterator.MoveNext())
        {
            scheduledBomb = ((GameObject) RuntimeServices.Coerce(pendingIterator.Current, typeof(GameObject)));
            theseScheduledBombs.Add(scheduledBomb);
            UnityRuntimeServices.Update(pendingIterator, scheduledBomb);
        }
        scheduledBombs.Clear();
        IEnumerator waveIterator = UnityRuntimeServices.GetEnumerator(theseScheduledBombs);
        while (waveIterator.MoveNext())
        {
            scheduledBomb = ((GameObject) RuntimeServices.Coerce(waveIterator.Current, typeof(GameObject)));
            // Bomb and BigBomb clear a square of side 2*bombRadius+1. The bomb's own cell is added
            // here and again when GetNeighbours returns the origin. The duplicate does no harm,
            // because CollectBugs skips a cell whose bug is already cleared.
            if (scheduledBomb != null && (scheduledBomb.tag == "Bomb" || scheduledBomb.tag == "BigBomb"))
            {
                Bug scheduledBombScpt = ((Bug) scheduledBomb.GetComponent(typeof(Bug)));
                UnityRuntimeServices.Update(waveIterator, scheduledBomb);
                collectedBugsCoords.Add(scheduledBombScpt.myPlaceInGrid);
                int radius = scheduledBombScpt.bombRadius;
                List<GameObject> neighbours = GetNeighbours(scheduledBombScpt.myPlaceInGrid, radius);
                IEnumerator neighbourIterator = UnityRuntimeServices.GetEnumerator(neighbours);
                while (neighbourIterator.MoveNext())
                {
                    GameObject neighbour = ((GameObject) RuntimeServices.Coerce(neighbourIterator.Current, typeof(GameObject)));
                    // A neighbour that is already queued or already collected is left alone.
                    if (!scheduledBombs.Contains(neighbour) && ((Bug) neighbour.GetComponent(typeof(Bug))).collected == false)
                    {
                        // Another bomb in range is queued for the next wave instead of being
                        // collected. A bomb that belongs to this wave is skipped, because it
                        // clears its own cell on its turn. The continue keeps bombs out of
                        // collectedBugsCoords.
                        if (neighbour.tag == "Bomb" || neighbour.tag == "BigBomb" || neighbour.tag == "LineBomb")
                            if (neighbour != scheduledBomb)
                            {
                                if (theseScheduledBombs.Contains(neighbour) == false)
                                {
                                    scheduledBombs.Add(neighbour);
                                    UnityRuntimeServices.Update(neighbourIterator, neighbour);
                                    ((Bug) neighbour.GetComponent(typeof(Bug))).Scheduled();
                                    UnityRuntimeServices.Update(neighbourIterator, neighbour);
                                }
                                continue;
                            }
                        // Plain bugs, and the blasting bomb itself, are collected in this wave.
                        collectedBugsCoords.Add(((Bug) neighbour.GetComponent(typeof(Bug))).myPlaceInGrid);
                        UnityRuntimeServices.Update(neighbourIterator, neighbour);
                    }
                }
            }
            else if (scheduledBomb != null && scheduledBomb.tag == "LineBomb")
            {
                // A LineBomb clears its whole row. myPlaceInGrid.x is the row index, and each
                // column tall enough to reach that row is checked.
                float atRow = ((Bug) scheduledBomb.GetComponent(typeof(Bug))).myPlaceInGrid.x;
                UnityRuntimeServices.Update(waveIterator, scheduledBomb);
                for (int columnNo = 0; columnNo < columns.Count; columnNo++)
                {
                    // A column shorter than the row has no cell there and is skipped.
                    if (columns[columnNo].bugs.Count <= atRow)
                        continue;
                    GameObject bugInRow = columns[columnNo].bugs[(int) atRow];
                    if (bugInRow != null && ((Bug) bugInRow.GetComponent(typeof(Bug))).collected == false && scheduledBombs.Contains(bugInRow) == false)
                    {
                        // The same rule applies as in the square blast: other bombs in the row,
                        // LineBombs included, are queued or left to this wave. The LineBomb's own
                        // cell falls through and is collected.
                        if (bugInRow.tag == "Bomb" || bugInRow.tag == "BigBomb" || bugInRow.tag == "LineBomb")
                            if (bugInRow != scheduledBomb)
                            {
                                if (theseScheduledBombs.Contains(bugInRow) == false)
                                {
                                    scheduledBombs.Add(bugInRow);
                                    ((Bug) bugInRow.GetComponent(typeof(Bug))).Scheduled();
                                }
                                continue;
                            }
                        collectedBugsCoords.Add(new Vector2(atRow, columnNo));
                    }
                }
            }
        }
        // CollectBugs runs after the queue has been refilled, so it can see that more waves are
        // pending. It then holds off the drop and the coin tally until the last wave.
        if (collectedBugsCoords.Count > 0)
            CollectBugs(collectedBugsCoords);
        // Each new wave is a separate coroutine, and the chain ends when a wave queues nothing.
        if (scheduledBombs.Count > 0)
            StartCoroutine_Auto(StorageBombsExplode());
    }

    /// <summary>
    /// Returns the active bugs in a square of side 2*radius+1 centred on the origin, clipped to
    /// the grid and including the origin itself. Radius 1 at row 2, column 0 covers columns 0 to 1
    /// and rows 1 to 3, so at most six bugs.
    /// </summary>
    public virtual List<GameObject> GetNeighbours(Vector2 originCoords, int radius)
    {
        List<GameObject> neighbours = new List<GameObject>();
        for (int colNo = (int) (originCoords.y - radius); colNo <= originCoords.y + radius; ++colNo)
        {
            // Rows and columns outside the grid are skipped rather than clamped, so a blast near
            // an edge covers fewer cells.
            if (colNo >= 0 && colNo <= columns.Count - 1)
            {
                for (int rowNo = (int) (originCoords.x - radius); rowNo <= originCoords.x + radius; ++rowNo)
                {
                    if (rowNo >= 0 && rowNo <= columns[colNo].bugs.Count - 1)
                    {
                        GameObject neighbour = columns[colNo].bugs[rowNo];
                        // Slots emptied by CollectBugs are null and are skipped, as are inactive
                        // objects.
                        if (neighbour != null && neighbour.activeSelf)
                            neighbours.Add(neighbour);
                    }
                }
            }
        }
        return neighbours;
    }

    /// <summary>
    /// Fires a LineBomb at once, without the wave delay, and removes it from the queue so that no
    /// later wave fires it. Bomb and BigBomb in its row are queued, and Scheduled is called on them
    /// even if they were already queued. Every other bug in the row is collected at once, including
    /// LineBombs and this bomb. A non-empty queue then starts StorageBombsExplode.
    /// </summary>
    public virtual void StorageLineBombExplode(GameObject lineBomb)
    {
        if (scheduledBombs.Contains(lineBomb))
            scheduledBombs.Remove(lineBomb);
        float atRow = ((Bug) lineBomb.GetComponent(typeof(Bug))).myPlaceInGrid.x;
        List<Vector2> collectedBugsCoords = new List<Vector2>();
        for (int colNo = 0; colNo < columns.Count; colNo++)
        {
            if (columns[colNo].bugs.Count <= atRow)
                continue;
            GameObject bugInRow = columns[colNo].bugs[(int) atRow];
            if (bugInRow != null && ((Bug) bugInRow.GetComponent(typeof(Bug))).collected == false)
                if (bugInRow.tag == "Bomb" || bugInRow.tag == "BigBomb")
                {
                    if (scheduledBombs.Contains(bugInRow) == false)
                        scheduledBombs.Add(bugInRow);
                    ((Bug) bugInRow.GetComponent(typeof(Bug))).Scheduled();
                }
                else
                    collectedBugsCoords.Add(new Vector2(atRow, colNo));
        }
        // As in the wave method, collection happens before the queue check, so CollectBugs can
        // tell whether more blasts will follow.
        if (collectedBugsCoords.Count > 0)
            CollectBugs(collectedBugsCoords);
        if (scheduledBombs.Count > 0)
            StartCoroutine_Auto(StorageBombsExplode());
    }

    /// <summary>
    /// Collects the colour bomb plus every visible bug whose species type equals either the bomb's
    /// colorBombColor or the bomb's own species type. The bomb matches its own species, so its
    /// coordinate is listed twice, and CollectBugs ignores the second entry. Nothing is queued
    /// here, so with an empty queue CollectBugs ends the sequence and starts the drop straight
    /// away.
    /// </summary>
    public virtual void ColorBombExplode(GameObject colorBomb)
    {
        List<Vector2> collectedBugsCoords = new List<Vector2>();
        Bug colorBombScpt = (Bug) colorBomb.GetComponent(typeof(Bug));
        collectedBugsCoords.Add(colorBombScpt.myPlaceInGrid);
        int colorType = colorBombScpt.colorBombColor;
        IEnumerator iterator = UnityRuntimeServices.GetEnumerator(UberManager.visibleGuiBugs);
        while (iterator.MoveNext())
        {
            GameObject bugObj = ((GameObject) RuntimeServices.Coerce(iterator.Current, typeof(GameObject)));
            if (bugObj != null)
            {
                Bug bugScpt = ((Bug) bugObj.GetComponent(typeof(Bug)));
                UnityRuntimeServices.Update(iterator, bugObj);
                if (bugScpt.mySpeciesDef.specieType == colorType || bugScpt.mySpeciesDef.specieType == colorBombScpt.mySpeciesDef.specieType)
                    collectedBugsCoords.Add(bugScpt.myPlaceInGrid);
            }
        }
        if (collectedBugsCoords.Count > 0)
            CollectBugs(collectedBugsCoords);
    }

    /// <summary>
    /// Removes the bugs at the given (row, column) coordinates from the grid and starts their
    /// fade-out. It may be called several times in one sequence while bomb waves run. The first
    /// call of a sequence lowers both Statics counters and resets the tally. The call that finds
    /// scheduledBombs empty ends the sequence, shows the tally and starts MoveBugs, which raises
    /// the counters again.
    /// </summary>
    public virtual void CollectBugs(List<Vector2> bugsCoords)
    {
        if (collectingBugs == false)
        {
            Statics.GUI_Controllable--;
            Statics.canControl--;
            collectingBugs = true;
            numberOfBugsCollected = 0;
        }
        // One squeak plays per call, not per bug, at a random pitch between 0.9 and 1.1.
        float soundPitch = UnityEngine.Random.Range(0.9f, 1.1f);
        SoundManager.PlaySFX(SoundManager.Load("BugSqeak"), 0.8f, soundPitch);
        IEnumerator iterator = UnityRuntimeServices.GetEnumerator(bugsCoords);
        while (iterator.MoveNext())
        {
            Vector2 bugCoord = (Vector2) iterator.Current;
            // The cell's myBug, not the bugs list, decides whether there is a bug to collect.
            // Because myBug is set to null below, a coordinate listed twice is collected only
            // once.
            GameObject bugObj = ((GUI_BugCell) columns[(int) bugCoord.y].bugCells[(int) bugCoord.x].GetComponent(typeof(GUI_BugCell))).myBug;
            UnityRuntimeServices.Update(iterator, bugCoord);
            GameObject bugCell = columns[(int) bugCoord.y].bugCells[(int) bugCoord.x];
            UnityRuntimeServices.Update(iterator, bugCoord);
            if (bugObj != null)
            {
                // Both the grid slot and the cell link are cleared, so later waves, GetNeighbours
                // and MoveBugs all see the gap.
                columns[(int) bugCoord.y].bugs[(int) bugCoord.x] = null;
                UnityRuntimeServices.Update(iterator, bugCoord);
                ((GUI_BugCell) bugCell.GetComponent(typeof(GUI_BugCell))).myBug = null;
                ++numberOfBugsCollected;
                // CollectBug runs up to its first yield at once. That means Statics.movingBugs is
                // already raised, and the bug is already out of guiBugs, before MoveBugs can
                // start.
                StartCoroutine_Auto(CollectBug(bugObj));
                // The column index, 0 to 4, selects which of UberManager's caught-column lists
                // loses this species entry. A column index outside that range updates none of
                // them.
                if (bugCoord.y == 0)
                    UberManager.caughtColumn_1.Remove(((Bug) bugObj.GetComponent(typeof(Bug))).mySpeciesDef);
                else if (bugCoord.y == 1)
                    UberManager.caughtColumn_2.Remove(((Bug) bugObj.GetComponent(typeof(Bug))).mySpeciesDef);
                else if (bugCoord.y == 2)
                    UberManager.caughtColumn_3.Remove(((Bug) bugObj.GetComponent(typeof(Bug))).mySpeciesDef);
                else if (bugCoord.y == 3)
                    UberManager.caughtColumn_4.Remove(((Bug) bugObj.GetComponent(typeof(Bug))).mySpeciesDef);
                else if (bugCoord.y == 4)
                    UberManager.caughtColumn_5.Remove(((Bug) bugObj.GetComponent(typeof(Bug))).mySpeciesDef);
                ((Bug) bugObj.GetComponent(typeof(Bug))).collected = true;
                // The stored caught-species record, found through the species' caughtIndex, is
                // flagged as collected too.
                UberManager.caughtSpecies[((Bug) bugObj.GetComponent(typeof(Bug))).mySpeciesDef.caughtIndex].collected = true;
            }
        }
        // An empty queue means no wave will call back, so the sequence ends here. The coin figure
        // passed on is 10 per bug, so 7 bugs give 70.
        if (scheduledBombs.Count == 0)
        {
            collectingBugs = false;
            StartCoroutine_Auto(coinGainEffect.DisplayCoinGain(numberOfBugsCollected, numberOfBugsCollected * 10));
            UberManager.numberOfBugsCollected += numberOfBugsCollected;
            StartCoroutine_Auto(MoveBugs());
        }
        // Any collection closes the storage tutorial and records in stats that the tutorial has
        // been seen.
        if (Statics.bugTutActive)
        {
            storageBugTut.SetActive(false);
            Statics.bugTutActive = false;
            UberManager.stats[Stat.everSeenStorageTutorial.GetHashCode()] = 1;
        }
    }

    /// <summary>
    /// Animates and destroys one collected bug. Statics.movingBugs stays raised for the whole fade,
    /// so MoveBugs waits for it. The bug leaves guiBugs immediately but stays in
    /// UberManager.visibleGuiBugs until Fade returns.
    /// </summary>
    public virtual IEnumerator CollectBug(GameObject collectedBug)
    {
        ++Statics.movingBugs;
        Bug collectedBugScpt = (Bug) collectedBug.GetComponent(typeof(Bug));
        collectedBugScpt.bugsConnection.SetActive(false);
        // Detaches the transformer from its cell, since MoveBug parents transformers to cells.
        // Once detached, it has to be destroyed on its own further down.
        collectedBugScpt.myTransformer.transform.parent = null;
        guiBugs.Remove(collectedBug);
        collectedBugScpt.DoEffects();
        yield return StartCoroutine_Auto(collectedBugScpt.Fade(-1, 4f, true));
        if (UberManager.visibleGuiBugs.Contains(collectedBug))
            UberManager.visibleGuiBugs.Remove(collectedBug);
        Destroy(((Bug) collectedBug.GetComponent(typeof(Bug))).myTransformer.gameObject);
        Destroy(collectedBug);
        --Statics.movingBugs;
    }

    /// <summary>
    /// Closes a collection sequence. Each column is compacted toward index 0, and the method waits
    /// for all bug animations. It then tidies the cells, checks for a remaining move and raises the
    /// control counters that CollectBugs lowered.
    /// </summary>
    public virtual IEnumerator MoveBugs()
    {
        IEnumerator iterator = UnityRuntimeServices.GetEnumerator(columns);
        while (iterator.MoveNext())
        {
            Column sortColumn = ((Column) RuntimeServices.Coerce(iterator.Current, typeof(Column)));
            // moveByPlaces counts the empty cells seen so far, and every occupied cell above them
            // moves down by that many. For cells [A, empty, B, empty, C], B moves 1 place to index
            // 1 and C moves 2 places to index 2.
            int moveByPlaces = 0;
            int colSortIdx = 0;
            while (colSortIdx < sortColumn.bugCells.Count)
            {
                if (moveByPlaces > 0 && ((GUI_BugCell) sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug != null)
                {
                    // MoveBug clears the source cell only after its first yield. Until then, the
                    // check below still sees this cell as occupied and does not count it as a gap.
                    StartCoroutine_Auto(MoveBug(((GUI_BugCell) sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug, sortColumn.bugCells[colSortIdx], sortColumn.bugCells[colSortIdx - moveByPlaces]));
                    UnityRuntimeServices.Update(iterator, sortColumn);
                    // The bugs list is updated at once, while the cell's myBug link follows when
                    // the animation ends.
                    sortColumn.bugs[colSortIdx - moveByPlaces] = ((GUI_BugCell) sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug;
                    UnityRuntimeServices.Update(iterator, sortColumn);
                }
                if (((GUI_BugCell) sortColumn.bugCells[colSortIdx].GetComponent(typeof(GUI_BugCell))).myBug == null)
                    ++moveByPlaces;
                ++colSortIdx;
            }
        }
        // MoveBug and CollectBug both raise movingBugs before their first yield, so this loop
        // waits for every drop and fade. Setting stopWhiles breaks the wait.
        while (Statics.movingBugs != 0 && Statics.stopWhiles == false)
            yield return null;
        yield return null;
        // CheckCombinations reads every bugs entry without a null check, and here it runs after
        // ClearUnusedCells.
        ClearUnusedCells(false);
        if (guiBugs.Count > 0)
        {
            // When no move is left, the no-combo label is shown. This lowers canControl once more
            // until HideNoCombo runs.
            bool combinationPossible = CheckCombinations();
            if (combinationPossible == false)
                ShowNoCombo();
        }
        else if (guiBugs.Count == 0)
        {
            StartCoroutine_Auto(StorageCleared());
        }
        // These increments balance the decrements made by the first CollectBugs call of the
        // sequence.
        Statics.GUI_Controllable++;
        Statics.canControl++;
    }

    /// <summary>
    /// Slides one bug's transformer vertically to the target cell and rebinds the bug there.
    /// Control is lowered and movingBugs raised for the whole run, and both are restored at the
    /// end.
    /// </summary>
    public virtual IEnumerator MoveBug(GameObject bugMoved, GameObject moveFromCell, GameObject moveToCell)
    {
        ++Statics.movingBugs;
        Statics.GUI_Controllable--;
        Statics.canControl--;
        // The one-frame wait before clearing the source cell lets MoveBugs finish scanning its
        // column first.
        yield return null;
        ((GUI_BugCell) moveFromCell.GetComponent(typeof(GUI_BugCell))).myBug = null;
        Transform movedTransformer = ((Bug) bugMoved.GetComponent(typeof(Bug))).myTransformer;
        float initialPos = movedTransformer.position.y;
        float lerp = 0.0f;
        while (lerp <= 1.0 && Statics.stopWhiles == false)
        {
            // lerp rises by 3 per second of RealTime.deltaTime, so the slide takes about a third
            // of a second. stopWhiles ends the slide early, but the bug is still rebound to the
            // target cell.
            lerp += RealTime.deltaTime * 3f;
            Vector3 transformerPos = movedTransformer.position;
            // Only y changes, following Statics.smoothCurve, while x and z keep their current
            // values.
            transformerPos.y = Mathf.Lerp(initialPos, moveToCell.transform.position.y, Statics.smoothCurve.Evaluate(lerp));
            movedTransformer.position = transformerPos;
            yield return null;
        }
        movedTransformer.parent = moveToCell.transform;
        Vector2 newCoords = ((GUI_BugCell) moveToCell.GetComponent(typeof(GUI_BugCell))).myCoords;
        ((Bug) bugMoved.GetComponent(typeof(Bug))).myPlaceInGrid = newCoords;
        // The stored caught-species record gets the new row and column, so it matches the grid.
        UberManager.caughtSpecies[((Bug) bugMoved.GetComponent(typeof(Bug))).mySpeciesDef.caughtIndex].row = (int) newCoords.x;
        UberManager.caughtSpecies[((Bug) bugMoved.GetComponent(typeof(Bug))).mySpeciesDef.caughtIndex].column = (int) newCoords.y;
        ((GUI_BugCell) moveToCell.GetComponent(typeof(GUI_BugCell))).myBug = bugMoved;
        Statics.GUI_Controllable++;
        Statics.canControl++;
        --Statics.movingBugs;
    }

    /// <summary>
    /// A coin purchase also switches ads off and saves stats, which AwardCoins alone does not do.
    /// </summary>
    public virtual void BoughtCoins(int coinsBought)
    {
        UberManager.stats[Stat.adsInactive.GetHashCode()] = 1;
        AwardCoins(coinsBought);
        UberManager.SaveStats();
    }

    /// <summary>
    /// Adds a signed amount to the coin total, and BuyColor passes a negative price to spend coins.
    /// Nothing is saved here.
    /// </summary>
    public static void AwardCoins(int coinsGained)
    {
        UberManager.stats[Stat.coins.GetHashCode()] = UberManager.stats[Stat.coins.GetHashCode()] + coinsGained;
        UpdateCoinLabel();
    }

    /// <summary>
    /// Writes the coin total to all three coin labels and replays each label's tween. The format
    /// groups digits in threes with spaces, so 1234567 shows as 1 234 567.
    /// </summary>
    public static void UpdateCoinLabel()
    {
        coinLabelStatic.text = UberManager.stats[Stat.coins.GetHashCode()].ToString("### ### ##0");
        ((UIPlayTween) coinLabelStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
        coinLabelFvStatic.text = UberManager.stats[Stat.coins.GetHashCode()].ToString("### ### ##0");
        ((UIPlayTween) coinLabelFvStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
        coinLabelIngameStatic.text = UberManager.stats[Stat.coins.GetHashCode()].ToString("### ### ##0");
        ((UIPlayTween) coinLabelIngameStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
    }

    /// <summary>
    /// Reports orderIdString to TDGAVirtualCurrency as a successful charge, then adds the gems.
    /// </summary>
    public virtual void BoughtGems(int gemsBought)
    {
        Debug.Log("TDGA OnChargeSuccess, orderId -> " + orderIdString);
        TDGAVirtualCurrency.OnChargeSuccess(orderIdString);
        // Only the first purchase switches ads off and hides the gem store's in-app info label,
        // because later purchases find adsInactive already set.
        if (UberManager.stats[Stat.adsInactive.GetHashCode()] == 0)
        {
            UberManager.stats[Stat.adsInactive.GetHashCode()] = 1;
            GameObject adlabel = menuContainers[Containers.GemStore.GetHashCode()].transform.Find("Panel_GemStore/ItemGrid/Lbl_InAppInfo").gameObject;
            ((UILabel) adlabel.GetComponent(typeof(UILabel))).enabled = false;
        }
        AwardGems(gemsBought);
    }

    public virtual void AwardGems(int gemsGained)
    {
        UberManager.stats[Stat.gems.GetHashCode()] = UberManager.stats[Stat.gems.GetHashCode()] + gemsGained;
        UpdateGemsLabel();
        // Stats are saved only for a gain. A spend, which is a negative amount as from BuyColor,
        // is not saved by this method.
        if (gemsGained > 0)
            UberManager.SaveStats();
    }

    public static void UpdateGemsLabel()
    {
        gemsLabelStatic.text = UberManager.stats[Stat.gems.GetHashCode()].ToString("### ### ##0");
        ((UIPlayTween) gemsLabelStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
        gemsLabelIngameStatic.text = UberManager.stats[Stat.gems.GetHashCode()].ToString("### ### ##0");
        ((UIPlayTween) gemsLabelIngameStatic.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
    }

    /// <summary>
    /// Reports whether the player still has a move. It returns true as soon as any bomb of the four
    /// kinds appears or any bug has a matching neighbour, and false otherwise.
    /// </summary>
    public virtual bool CheckCombinations()
    {
        IEnumerator iterator = UnityRuntimeServices.GetEnumerator(columns);
        while (iterator.MoveNext())
        {
            Column checkedColumn = ((Column) RuntimeServices.Coerce(iterator.Current, typeof(Column)));
            for (int checkedRow = 0; checkedRow < checkedColumn.bugs.Count; checkedRow++)
            {
                if (checkedColumn.bugs[checkedRow].tag == "Bomb" || checkedColumn.bugs[checkedRow].tag == "BigBomb" || checkedColumn.bugs[checkedRow].tag == "LineBomb" || checkedColumn.bugs[checkedRow].tag == "ColorBomb")
                    return true;
                bool hasNeighbourMatch = CheckNeighbours(checkedColumn.bugs[checkedRow], checkedColumn.columnNo, checkedRow);
                UnityRuntimeServices.Update(iterator, checkedColumn);
                if (hasNeighbourMatch)
                    return hasNeighbourMatch;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks the four orthogonal neighbours at the same row index: left and right when those
    /// columns are tall enough, then below and above in the same column. A pair matches when the
    /// species types are equal or when either side has species type 6. Row 0 has no cell below it,
    /// and the top row has none above it.
    /// </summary>
    public virtual bool CheckNeighbours(GameObject checkedBug, int columnChecked, int rowChecked)
    {
        BugSpecies bugSpecies = ((Bug) checkedBug.GetComponent(typeof(Bug))).mySpeciesDef;
        if (columnChecked > 0 && rowChecked < columns[columnChecked - 1].bugs.Count)
            if (((Bug) columns[columnChecked - 1].bugs[rowChecked].GetComponent(typeof(Bug))).mySpeciesDef.specieType == bugSpecies.specieType || ((Bug) columns[columnChecked - 1].bugs[rowChecked].GetComponent(typeof(Bug))).mySpeciesDef.specieType == 6 || bugSpecies.specieType == 6)
                return true;
        if (columnChecked < columns.Count - 1 && rowChecked < columns[columnChecked + 1].bugs.Count)
            if (((Bug) columns[columnChecked + 1].bugs[rowChecked].GetComponent(typeof(Bug))).mySpeciesDef.specieType == bugSpecies.specieType || ((Bug) columns[columnChecked + 1].bugs[rowChecked].GetComponent(typeof(Bug))).mySpeciesDef.specieType == 6 || bugSpecies.specieType == 6)
                return true;
        return rowChecked > 0 && (((Bug) columns[columnChecked].bugs[rowChecked - 1].GetComponent(typeof(Bug))).mySpeciesDef.specieType == bugSpecies.specieType || ((Bug) columns[columnChecked].bugs[rowChecked - 1].GetComponent(typeof(Bug))).mySpeciesDef.specieType == 6 || bugSpecies.specieType == 6) || rowChecked < columns[columnChecked].bugs.Count - 1 && (((Bug) columns[columnChecked].bugs[rowChecked + 1].GetComponent(typeof(Bug))).mySpeciesDef.specieType == bugSpecies.specieType || ((Bug) columns[columnChecked].bugs[rowChecked + 1].GetComponent(typeof(Bug))).mySpeciesDef.specieType == 6 || bugSpecies.specieType == 6);
    }

    /// <summary>
    /// Dismisses the no-combo label and shows the item tutorial message. For an item that is not
    /// yet activated, it also passes CountBugsToItem's count.
    /// </summary>
    public virtual void ClickedStorageItem(Vector2 itemCoords, int itemType, bool isActivated)
    {
        int numDefeated = 0;
        if (!isActivated)
            numDefeated = CountBugsToItem(itemCoords);
        HideNoCombo();
        ((GUI_Storage) menuContainers[Containers.Storage.GetHashCode()].GetComponent(typeof(GUI_Storage))).ShowItemTutMessage(isActivated, numDefeated);
    }
    
    public virtual void HideItemTutMessage()
    {
        ((GUI_Storage) menuContainers[Containers.Storage.GetHashCode()].GetComponent(typeof(GUI_Storage))).HideItemTutMessage();
    }

    /// <summary>
    /// Counts empty grid slots from the shortest column's height up to the item. Rows are taken
    /// bottom to top and, within a row, columns left to right, and the item's own slot counts when
    /// free. Heights 2, 3, 1 and an item at row 3 of column 1 give 1 at row 1, 3 at row 2, 5 at row
    /// 3, then column 2 ends the count.
    /// </summary>
    public virtual int CountBugsToItem(Vector2 itemCoords)
    {
        // The coordinates are (row, column), and both are rounded before use.
        int itemCol = (int) Mathf.Round(itemCoords.y);
        int itemHeight = (int) Mathf.Round(itemCoords.x);
        List<int> colHeights = new List<int>();
        IEnumerator columnIterator = UnityRuntimeServices.GetEnumerator(columns);
        while (columnIterator.MoveNext())
        {
            Column col = ((Column) RuntimeServices.Coerce(columnIterator.Current, typeof(Column)));
            int colHeight = col.bugs.Count;
            UnityRuntimeServices.Update(columnIterator, col);
            colHeights.Add(colHeight);
        }
        int shortestHeight = 10000;
        IEnumerator heightIterator = UnityRuntimeServices.GetEnumerator(colHeights);
        while (heightIterator.MoveNext())
        {
            int colLength = RuntimeServices.UnboxInt32(heightIterator.Current);
            if (colLength < shortestHeight)
            {
                shortestHeight = colLength;
                UnityRuntimeServices.Update(heightIterator, colLength);
            }
        }
        int shortestColNo = 10000;
        // Counting down leaves shortestColNo at the lowest-numbered column of that height.
        for (int colNo = columns.Count - 1; colNo >= 0; colNo--)
            if (columns[colNo].bugs.Count == shortestHeight)
                shortestColNo = colNo;
        Vector2 shortestColCoords = new Vector2(columns[shortestColNo].bugs.Count, shortestColNo);
        int startHeight = (int) shortestColCoords.x;
        int slotCount = 0;
        Column countedCol;
        for (IEnumerator shorterIterator = UnityRuntimeServices.GetEnumerator(columns); shorterIterator.MoveNext(); )
        {
            countedCol = ((Column) RuntimeServices.Coerce(shorterIterator.Current, typeof(Column)));
            if (countedCol.bugs.Count < startHeight)
                ++slotCount;
        }
        for (int height = startHeight; height <= itemHeight; height++)
        {
            for (int colIdx = 0; colIdx < columns.Count; colIdx++)
            {
                // Reaching a column to the right of the item, in the item's row, ends the count.
                if (colIdx > itemCol && height == itemHeight || colIdx == itemCol && height > itemHeight)
                    return slotCount;
                // A column whose bug count is at most this row has a free slot there.
                if (columns[colIdx].bugs.Count <= height)
                    ++slotCount;
            }
        }
        return slotCount;
    }

    /// <summary>
    /// Pops the no-combo label up from a tenth of its size and lowers canControl. HideNoCombo
    /// raises canControl again.
    /// </summary>
    public virtual void ShowNoCombo()
    {
        --Statics.canControl;
        TweenScale scaleTween = null;
        scaleTween = (TweenScale) noComboLbl.GetComponent(typeof(TweenScale));
        scaleTween.from = new Vector3(0.1f, 0.1f, 0.1f);
        scaleTween.to = new Vector3(1f, 1f, 1f);
        noComboLbl.SetActive(true);
        ((UIPlayTween) noComboLbl.GetComponent(typeof(UIPlayTween))).Play(true);
    }

    /// <summary>
    /// Does the same pop-up for the not-enough-coins sprite and its dimmer, without touching
    /// canControl.
    /// </summary>
    public virtual void ShowNoCoins()
    {
        TweenScale scaleTween = null;
        scaleTween = (TweenScale) noCoinsSprt.GetComponent(typeof(TweenScale));
        scaleTween.from = new Vector3(0.1f, 0.1f, 0.1f);
        scaleTween.to = new Vector3(1f, 1f, 1f);
        noCoinsDimmer.SetActive(true);
        noCoinsSprt.SetActive(true);
        ((UIPlayTween) noCoinsSprt.GetComponent(typeof(UIPlayTween))).Play(true);
        ((UIPlayTween) noCoinsDimmer.GetComponent(typeof(UIPlayTween))).Play(true);
    }

    public virtual void HideNoCombo()
    {
        // The activeSelf check keeps canControl balanced, because it is raised only when the label
        // is showing.
        if (noComboLbl.activeSelf)
        {
            ((UIPlayTween) noComboLbl.GetComponent(typeof(UIPlayTween))).Play(false);
            ++Statics.canControl;
        }
    }

    public virtual void HideNoCoins()
    {
        if (noCoinsSprt.activeSelf)
        {
            ((UIPlayTween) noCoinsSprt.GetComponent(typeof(UIPlayTween))).Play(false);
            ((UIPlayTween) noCoinsDimmer.GetComponent(typeof(UIPlayTween))).Play(false);
        }
    }

    public virtual void HideGotGems()
    {
        // The request is forwarded by name with SendMessage to the gem store container.
        menuContainers[Containers.GemStore.GetHashCode()].SendMessage("HideGotGems");
    }

    public virtual void HideGotCoins()
    {
        menuContainers[Containers.CoinStore.GetHashCode()].SendMessage("HideGotCoins");
    }

    public virtual void HideItemMessage(int goToStore)
    {
        menuContainers[Containers.ItemStore.GetHashCode()].SendMessage("HideItemMessage");
        // When goToStore is 1, this opens the gem store if UberManager.fv is set and the coin
        // store otherwise, then saves stats.
        if (goToStore == 1)
        {
            if (UberManager.fv)
                StartCoroutine_Auto(GemstoreMenu());
            else
                StartCoroutine_Auto(CoinstoreMenu());
            UberManager.SaveStats();
        }
    }

    public virtual void AskToBuyColor(CustomColor colorItem)
    {
        // The purchase prompt opens only while MonsterController.monsterReady is set, and
        // otherwise the request does nothing.
        if (MonsterController.monsterReady)
            ((GUI_IngameBtnsSetter) menuContainers[Containers.InGame.GetHashCode()].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).ShowRusr(false, true, false, null, colorItem, null);
    }

    /// <summary>
    /// Charges for a colour and hands it to the in-game button setter. With UberManager.fv set, a
    /// positive fvCoinPrice is paid in coins and otherwise gemPrice is paid in gems. Without fv,
    /// coinPrice is paid in coins.
    /// </summary>
    public virtual void BuyColor(CustomColor colorDef)
    {
        if (UberManager.fv)
        {
            if (colorDef.fvCoinPrice > 0)
            {
                AwardCoins(-colorDef.fvCoinPrice);
                ((GUI_IngameBtnsSetter) menuContainers[Containers.InGame.GetHashCode()].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtColor(colorDef);
            }
            else
            {
                AwardGems(-colorDef.gemPrice);
                ((GUI_IngameBtnsSetter) menuContainers[Containers.InGame.GetHashCode()].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtColor(colorDef);
                // Only gem purchases are reported to TDGAItem. The item id puts a literal 0 before
                // each number, so group 2 index 5 gives ColorGroup_02_index_05.
                TDGAItem.OnPurchase("ColorGroup_0" + colorDef.colorGroup.ToString() + "_index_0" + colorDef.colorIndex.ToString(), 1, (double) colorDef.gemPrice);
            }
        }
        else
        {
            AwardCoins(-colorDef.coinPrice);
            ((GUI_IngameBtnsSetter) menuContainers[Containers.InGame.GetHashCode()].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).BoughtColor(colorDef);
        }
    }

    public virtual void AskToBuySkin(CustomSkin skinItem)
    {
        // Works like AskToBuyColor, but opens the prompt with a skin item.
        if (MonsterController.monsterReady)
            ((GUI_IngameBtnsSetter) menuContainers[Containers.InGame.GetHashCode()].transform.Find("Panel_InGame").GetComponent(typeof(GUI_IngameBtnsSetter))).ShowRusr(true, false, false, skinItem, null, null);
    }
}
