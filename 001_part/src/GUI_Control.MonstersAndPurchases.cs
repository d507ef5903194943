/*
 * Handles menu actions for monster selection, purchases, asset choice, rating, the photoshoot and
 * store checks, all reading and writing the static tables on UberManager and the counters on
 * Statics. Monster purchases run in a loop. Monster() checks prices against the coins and gems in
 * UberManager.stats and either starts the game, asks for confirmation through SetRusr with
 * "BuyMonster" as the callback, or shows a shortfall. BuyMonster() then charges, zeroes the
 * prices, saves and calls Monster() again. Several coroutines lower Statics.GUI_Controllable while
 * they run and raise it afterwards, so each decrement must be paired with an increment. Rating and
 * photoshoot screens are reached through SwitchContainers, and CancelRate and ThanksAndRate return
 * to the entry before last in menuIndexSequence.
 */
using System;
using System.Collections;

public partial class GUI_Control : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Gives rejection feedback on whichever storage widget is visible: storageIcon is checked
    /// first, then storageAtFinished, and nothing happens if neither is active in the hierarchy.
    /// NGUI's UIPlayTween only drives tweeners whose tweenGroup matches its own, so the
    /// TweenColor's group is set to 1 before Play(true) runs it forward. Only the storageIcon
    /// branch also fires storageParticles.
    /// </summary>
    public virtual void ShakeRejectStorage()
    {
        UITweener storageRattle = null;
        if (this.storageIcon.activeInHierarchy)
        {
            storageRattle = ((TweenColor)this.storageIcon.GetComponent(typeof(TweenColor)));
            storageRattle.tweenGroup = 1;
            ((UIPlayTween)this.storageIcon.GetComponent(typeof(UIPlayTween))).Play(true);
            this.storageParticles.Play();
        }
        else
        {
            if (this.storageAtFinished.gameObject.activeInHierarchy)
            {
                storageRattle = ((TweenColor)this.storageAtFinished.gameObject.GetComponent(typeof(TweenColor)));
                storageRattle.tweenGroup = 1;
                ((UIPlayTween)this.storageAtFinished.gameObject.GetComponent(typeof(UIPlayTween))).Play(true);
            }
        }
    }

    /// <summary>
    /// Projects a point through the NGUI camera to screen pixels.
    /// </summary>
    public static UnityEngine.Vector3 GuiObjectToScreen(UnityEngine.Vector3 point)
    {
        return GUI_Control.nGuiCam.WorldToScreenPoint(point);
    }

    /// <summary>
    /// Maps a 3D world point onto the NGUI layer. The main camera gives the screen pixel, and the z
    /// of that screen point (its depth from the main camera) is passed unchanged to nGuiCam as the
    /// depth at which to unproject.
    /// </summary>
    public static UnityEngine.Vector3 WorldToNgui(UnityEngine.Vector3 point)
    {
        UnityEngine.Vector3 screenPoint = UnityEngine.Camera.main.WorldToScreenPoint(point);
        return GUI_Control.nGuiCam.ScreenToWorldPoint(screenPoint);
    }

    /// <summary>
    /// Does the reverse mapping, but replaces the depth with CameraControl.distance / distanceMod.
    /// For example, a distance of 20 with distanceMod 2 places the result 10 units in front of the
    /// main camera. A distanceMod of 0 makes the float division infinite.
    /// </summary>
    public static UnityEngine.Vector3 NguiToWorld(UnityEngine.Vector3 point, float distanceMod)
    {
        UnityEngine.Vector3 screenPoint = GUI_Control.nGuiCam.WorldToScreenPoint(point);
        screenPoint.z = ((CameraControl)UnityEngine.Camera.main.gameObject.GetComponent(typeof(CameraControl))).distance / distanceMod;
        return UnityEngine.Camera.main.ScreenToWorldPoint(screenPoint);
    }

    /// <summary>
    /// Applies the stored setting rather than toggling it: a musicOn stat of 0 turns music off, and
    /// any other value turns it on.
    /// </summary>
    public virtual void Music()
    {
        if ((UberManager.stats[(int)Stat.musicOn]) == 0)
        {
            UberManager.TurnMusic(false);
        }
        else
        {
            UberManager.TurnMusic(true);
        }
    }

    /// <summary>
    /// Same rule as Music, driven by the sfxOn stat.
    /// </summary>
    public virtual void Sfx()
    {
        if ((UberManager.stats[(int)Stat.sfxOn]) == 0)
        {
            UberManager.TurnSfx(false);
        }
        else
        {
            UberManager.TurnSfx(true);
        }
    }

    /// <summary>
    /// Monster 1 starts the game with no price check. Other monsters follow one of two price models
    /// chosen by UberManager.fv. The standard model uses monsterPrices and coins only. The fv model
    /// uses monsterFreePrices in coins plus monsterGemPrices in gems. A price of 0 or less means
    /// the monster is already owned, because BuyMonster zeroes it.
    /// </summary>
    public virtual void Monster(int monsterNo)
    {
        if ((monsterNo) == 1)
        {
            UberManager.loadedMonster = 1;
            this.StartCoroutine_Auto(this.StartGame());
        }
        else
        {
            if (!UberManager.fv)
            {
                // In this model only the coin price is compared.
                if (UberManager.monsterPrices[monsterNo] <= 0)
                {
                    UberManager.loadedMonster = monsterNo;
                    this.StartCoroutine_Auto(this.StartGame());
                }
                else
                {
                    // An affordable price opens the SetRusr dialog with "BuyMonster" and "Back" as
                    // its actions, passing monsterNo along. Prices are formatted with "### ###",
                    // so 1500 prints as "1 500".
                    if (UberManager.monsterPrices[monsterNo] <= UberManager.stats[(int)Stat.coins])
                    {
                        // The Chinese text drops one blank line and ends with a full-width
                        // question mark, so each language has its own concatenation.
                        if ((UberManager.language != "Chinese"))
                        {
                            this.SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + "\n" + UberManager.monsterPrices[monsterNo].ToString("### ###") + "\n" + GUI_LabelReader.labels[(int)LabelText.Coins] + "?", "BuyMonster", monsterNo, "Back");
                        }
                        else
                        {
                            this.SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + UberManager.monsterPrices[monsterNo].ToString("### ###") + "\n" + GUI_LabelReader.labels[(int)LabelText.Coins] + "？", "BuyMonster", monsterNo, "Back");
                        }
                    }
                    else
                    {
                        // Shows the shortfall rather than the price. For example, a price of 2500
                        // with 1000 coins replaces "#" in the NoCoins label with "1 500". The
                        // label is set and its text refreshed before Replace runs, so the
                        // placeholder exists when the replacement coroutine looks for it.
                        if (UberManager.monsterPrices[monsterNo] > UberManager.stats[(int)Stat.coins])
                        {
                            this.ShowNoCoins();
                            ((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).label = LabelText.NoCoins;
                            ((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).SetText();
                            this.StartCoroutine_Auto(((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monsterPrices[monsterNo] - UberManager.stats[(int)Stat.coins]).ToString("### ###"), true));
                        }
                    }
                }
            }
            else
            {
                // In the fv model a coin price of 0 or less starts the game, and the gem price is
                // not looked at in that case.
                if ((UberManager.monsterFreePrices[monsterNo]) <= 0)
                {
                    UberManager.loadedMonster = monsterNo;
                    this.StartCoroutine_Auto(this.StartGame());
                }
                else
                {
                    // The confirmation needs both currencies to be covered. The dialog lists the
                    // coin and gem prices joined by the And label.
                    if ((UberManager.monsterFreePrices[monsterNo] <= UberManager.stats[(int)Stat.coins]) && (UberManager.monsterGemPrices[monsterNo] <= UberManager.stats[(int)Stat.gems]))
                    {
                        if ((UberManager.language != "Chinese"))
                        {
                            this.SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + "\n" + UberManager.monsterFreePrices[monsterNo].ToString("### ###") + " " + GUI_LabelReader.labels[(int)LabelText.Coins] + " " + GUI_LabelReader.labels[(int)LabelText.And] + "\n" + " " + UberManager.monsterGemPrices[monsterNo].ToString("### ###") + " " + GUI_LabelReader.labels[(int)LabelText.Gems] + "?", "BuyMonster", monsterNo, "Back");
                        }
                        else
                        {
                            this.SetRusr(GUI_LabelReader.labels[(int)LabelText.BuyMonster] + "\n" + UberManager.monsterFreePrices[monsterNo].ToString("### ###") + " " + GUI_LabelReader.labels[(int)LabelText.Coins] + " " + GUI_LabelReader.labels[(int)LabelText.And] + "\n" + " " + UberManager.monsterGemPrices[monsterNo].ToString("### ###") + " " + GUI_LabelReader.labels[(int)LabelText.Gems] + "？", "BuyMonster", monsterNo, "Back");
                        }
                    }
                    else
                    {
                        // The four branches below cover every combination of short or not short on
                        // coins and gems. Each picks a label (NoCoins, NoCoinsAndGems or NoGems)
                        // whose placeholders are filled with the matching shortfall.
                        if ((UberManager.monsterFreePrices[monsterNo] > UberManager.stats[(int)Stat.coins]) && (UberManager.monsterGemPrices[monsterNo] <= UberManager.stats[(int)Stat.gems]))
                        {
                            this.ShowNoCoins();
                            ((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).label = LabelText.NoCoins;
                            ((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).SetText();
                            this.StartCoroutine_Auto(((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monsterFreePrices[monsterNo] - UberManager.stats[(int)Stat.coins]).ToString("### ###"), true));
                        }
                        else
                        {
                            // When both are short, "#" takes the coin shortfall and "*" takes the
                            // gem shortfall. Two Replace coroutines are started on the same label
                            // one after the other.
                            if ((UberManager.monsterFreePrices[monsterNo] > UberManager.stats[(int)Stat.coins]) && (UberManager.monsterGemPrices[monsterNo] > UberManager.stats[(int)Stat.gems]))
                            {
                                this.ShowNoCoins();
                                ((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).label = LabelText.NoCoinsAndGems;
                                ((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).SetText();
                                this.StartCoroutine_Auto(((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monsterFreePrices[monsterNo] - UberManager.stats[(int)Stat.coins]).ToString("### ###"), true));
                                this.StartCoroutine_Auto(((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("*", (UberManager.monsterGemPrices[monsterNo] - UberManager.stats[(int)Stat.gems]).ToString("### ###"), true));
                            }
                            else
                            {
                                // When only gems are short, the NoGems label's "#" placeholder
                                // receives the gem shortfall, not a coin amount.
                                if ((UberManager.monsterFreePrices[monsterNo] <= UberManager.stats[(int)Stat.coins]) && (UberManager.monsterGemPrices[monsterNo] > UberManager.stats[(int)Stat.gems]))
                                {
                                    this.ShowNoCoins();
                                    ((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).label = LabelText.NoGems;
                                    ((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).SetText();
                                    this.StartCoroutine_Auto(((GUI_Label)this.noCoinsLbl.GetComponent(typeof(GUI_Label))).Replace("#", (UberManager.monsterGemPrices[monsterNo] - UberManager.stats[(int)Stat.gems]).ToString("### ###"), true));
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called as the confirmation target of the SetRusr dialog opened by Monster(). It charges by
    /// passing negative amounts to AwardCoins and AwardGems, using the price model that Monster()
    /// used.
    /// </summary>
    public virtual void BuyMonster(int monsterNo)
    {
        UnityEngine.Debug.Log("Buying Monster: " + monsterNo);
        if (!UberManager.fv)
        {
            AwardCoins(-UberManager.monsterPrices[monsterNo]);
        }
        else
        {
            AwardCoins(-UberManager.monsterFreePrices[monsterNo]);
            this.AwardGems(-UberManager.monsterGemPrices[monsterNo]);
            // In the fv model the purchase is also reported to TDGAItem with the gem price;
            // monster 3 is reported as "Monster_03".
            TDGAItem.OnPurchase("Monster_0" + monsterNo.ToString(), 1, UberManager.monsterGemPrices[monsterNo]);
        }
        // Both coin price tables are zeroed, so the Monster(monsterNo) call at the end takes the
        // price of 0 or less branch and starts the game instead of asking again. The gem price is
        // left as is, which does not matter because the fv branch checks the coin price first.
        UberManager.monsterPrices[monsterNo] = 0;
        UberManager.monsterFreePrices[monsterNo] = 0;
        // Only monsters 2 to 6 have an unlock stat; any other number is charged but sets no flag.
        if ((monsterNo) == 2)
        {
            UberManager.stats[(int)Stat.monster_2_unlocked] = 1;
        }
        if ((monsterNo) == 3)
        {
            UberManager.stats[(int)Stat.monster_3_unlocked] = 1;
        }
        if ((monsterNo) == 4)
        {
            UberManager.stats[(int)Stat.monster_4_unlocked] = 1;
        }
        if ((monsterNo) == 5)
        {
            UberManager.stats[(int)Stat.monster_5_unlocked] = 1;
        }
        if ((monsterNo) == 6)
        {
            UberManager.stats[(int)Stat.monster_6_unlocked] = 1;
        }
        // Stats are saved before the game starts, so the deduction and the unlock persist
        // together.
        UberManager.SaveStats();
        this.Monster(monsterNo);
    }

    /// <summary>
    /// Chooses HD or SD assets and wires them into the menu. Screen height against HDresLimit picks
    /// the atlas, the backgrounds and the SpriteManager prefab, and sets the static resDef. Screen
    /// width against 700 separately picks the logos, so an HD atlas can be paired with SD logos and
    /// the other way round.
    /// </summary>
    public virtual void SetAtlas()
    {
        int screenHeight = UnityEngine.Screen.height;
        int screenWidth = UnityEngine.Screen.width;
        UnityEngine.GameObject atlasPrefab = null;
        GUI_Control.resDef = String.Empty;
        UnityEngine.Texture2D backgroundTexture = null;
        UnityEngine.Texture2D logoTexture = null;
        UnityEngine.Texture2D chinaLogoTexture = null;
        if ((screenHeight) >= this.HDresLimit)
        {
            GUI_Control.resDef = "HD";
            atlasPrefab = UnityEngine.Resources.Load("Atlas_HD") as UnityEngine.GameObject;
            backgroundTexture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("background_image_HD");
            this.guiStorageBackgroundTexture = ((UnityEngine.Texture2D)UnityEngine.Resources.Load("storage_background_image_HD"));
            // The SpriteManager prefab is instantiated at the origin each time this runs, so
            // calling SetAtlas more than once creates more than one copy.
            UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("SpriteManager_HD") as UnityEngine.GameObject, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
        }
        else
        {
            GUI_Control.resDef = "SD";
            atlasPrefab = UnityEngine.Resources.Load("Atlas_SD") as UnityEngine.GameObject;
            backgroundTexture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("background_image_SD");
            this.guiStorageBackgroundTexture = ((UnityEngine.Texture2D)UnityEngine.Resources.Load("storage_background_image_SD"));
            UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("SpriteManager_SD") as UnityEngine.GameObject, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
        }
        if ((screenWidth) >= 700)
        {
            logoTexture = ((UnityEngine.Texture2D)UnityEngine.Resources.Load("monster_logo_HD"));
            chinaLogoTexture = ((UnityEngine.Texture2D)UnityEngine.Resources.Load("nekkoLOGO_chinese_Addendum_HD"));
        }
        else
        {
            logoTexture = ((UnityEngine.Texture2D)UnityEngine.Resources.Load("monster_logo_SD"));
            chinaLogoTexture = ((UnityEngine.Texture2D)UnityEngine.Resources.Load("nekkoLOGO_chinese_Addendum_SD"));
        }
        // Pointing the reference atlas at the loaded prefab's UIAtlas switches every widget that
        // uses the reference over to the chosen resolution.
        this.referenceAtlas.replacement = ((UIAtlas)atlasPrefab.GetComponent(typeof(UIAtlas)));
        ((UITexture)((GUI_Background)this.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).logo.GetComponent(typeof(UITexture))).mainTexture = logoTexture;
        ((UITexture)((GUI_Background)this.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).mainBackground.GetComponent(typeof(UITexture))).mainTexture = backgroundTexture;
        ((UITexture)((GUI_Background)this.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).storageBackground.GetComponent(typeof(UITexture))).mainTexture = this.guiStorageBackgroundTexture;
        ((UITexture)this.dimmer.transform.Find("Panel_Dimmer/Txtr_Logo").gameObject.GetComponent(typeof(UITexture))).mainTexture = logoTexture;
        ((UITexture)this.dimmer.transform.Find("Panel_Dimmer/Txtr_Background").gameObject.GetComponent(typeof(UITexture))).mainTexture = backgroundTexture;
        ((GUI_Background)this.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).chinaLogo.SetActive(true);
        ((UITexture)((GUI_Background)this.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).chinaLogo.GetComponent(typeof(UITexture))).mainTexture = chinaLogoTexture;
        // Vector3 is a struct, so the position is copied, its y changed to 161 and written back.
        // Assigning to transform.localPosition.y directly would not compile.
        UnityEngine.Vector3 localPosition = ((GUI_Background)this.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).logo.transform.localPosition;
        localPosition.y = 161f;
        ((GUI_Background)this.menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).logo.transform.localPosition = localPosition;
        // The small Chinese logo under the dimmer's logo is always enabled, as is chinaLogo on the
        // background, regardless of language.
        this.dimmer.transform.Find("Panel_Dimmer/Txtr_Logo/Txtr_CN_small_imp").gameObject.SetActive(true);
        ((UITexture)this.dimmer.transform.Find("Panel_Dimmer/Txtr_Logo/Txtr_CN_small_imp").gameObject.GetComponent(typeof(UITexture))).mainTexture = chinaLogoTexture;
        localPosition = this.dimmer.transform.Find("Panel_Dimmer/Txtr_Logo").gameObject.transform.localPosition;
        localPosition.y = 161f;
        this.dimmer.transform.Find("Panel_Dimmer/Txtr_Logo").gameObject.transform.localPosition = localPosition;
        // Each monster select button receives the same "HD" or "SD" tag so its texture matches the
        // atlas resolution.
        int i = 0;
        GUI_MonsterBtnTex[] monsterBtns = this.monsterSelectBtns;
        int length = monsterBtns.Length;
        while ((i) < length)
        {
            monsterBtns[i].SetMyTexture(GUI_Control.resDef);
            i++;
        }
    }

    /// <summary>
    /// Looks up UberManager by the object name "__UberManager" and applies its quality change
    /// first. It then clears customBaseTextureSet so that the qualitySwitch component, which runs
    /// last, sees the flag reset.
    /// </summary>
    public virtual void QualitySwitch()
    {
        ((UberManager)UnityEngine.GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).ArbitraryQuality();
        Statics.customBaseTextureSet = false;
        this.qualitySwitch.QualitySwitch();
    }

    /// <summary>
    /// Nm1 to Nm5 each forward to the matching SetNm method on the named UberManager object.
    /// </summary>
    public virtual void Nm1()
    {
        ((UberManager)UnityEngine.GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm1();
    }

    public virtual void Nm2()
    {
        ((UberManager)UnityEngine.GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm2();
    }

    public virtual void Nm3()
    {
        ((UberManager)UnityEngine.GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm3();
    }

    public virtual void Nm4()
    {
        ((UberManager)UnityEngine.GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm4();
    }

    public virtual void Nm5()
    {
        ((UberManager)UnityEngine.GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetNm5();
    }

    /// <summary>
    /// Rebuilds the five star lists from a fixed set: ten BugSpecies, two per list, each also added
    /// to the total bug count. The lists are cleared first, so repeated calls do not accumulate
    /// entries in them. By first constructor argument, star 1 gets 3 and 2, star 2 gets 3 and 3,
    /// star 3 gets 1 and 3, star 4 gets 2 and 3, and star 5 gets 3 and 1.
    /// </summary>
    public virtual void AwardScriptedBonusSpecies()
    {
        Statics.bugsStar_1.Clear();
        Statics.bugsStar_2.Clear();
        Statics.bugsStar_3.Clear();
        Statics.bugsStar_4.Clear();
        Statics.bugsStar_5.Clear();
        UberManager.bugsLookAt = this.guiBugsLookAt;
        // A new instance is created for every entry, so no two lists share a BugSpecies object.
        BugSpecies bugSpecies = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bugSpecies);
        Statics.bugsStar_1.Add(bugSpecies);
        bugSpecies = new BugSpecies(2, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bugSpecies);
        Statics.bugsStar_1.Add(bugSpecies);
        bugSpecies = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bugSpecies);
        Statics.bugsStar_2.Add(bugSpecies);
        bugSpecies = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bugSpecies);
        Statics.bugsStar_2.Add(bugSpecies);
        bugSpecies = new BugSpecies(1, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bugSpecies);
        Statics.bugsStar_3.Add(bugSpecies);
        bugSpecies = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bugSpecies);
        Statics.bugsStar_3.Add(bugSpecies);
        bugSpecies = new BugSpecies(2, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bugSpecies);
        Statics.bugsStar_4.Add(bugSpecies);
        bugSpecies = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bugSpecies);
        Statics.bugsStar_4.Add(bugSpecies);
        bugSpecies = new BugSpecies(3, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bugSpecies);
        Statics.bugsStar_5.Add(bugSpecies);
        bugSpecies = new BugSpecies(1, 0, 0, 0, false);
        UberManager.AddToTotalBugs(bugSpecies);
        Statics.bugsStar_5.Add(bugSpecies);
    }

    /// <summary>
    /// Sends eventToExecute with argument to the GameObject named receiverGo after a delay of about
    /// 0.8 seconds.
    /// </summary>
    public virtual void WaitAndExecute(string receiverGo, string eventToExecute, int argument)
    {
        this.StartCoroutine_Auto(this.DoWaitAndExecute(receiverGo, eventToExecute, argument));
    }

    /// <summary>
    /// GUI control is lowered for the wait and restored before the message is sent, so the receiver
    /// runs with control back. NGUI's RealTime.deltaTime keeps counting when Time.timeScale is 0,
    /// so the delay still ends while the game is paused.
    /// </summary>
    public virtual IEnumerator DoWaitAndExecute(string receiverGo, string eventToExecute, int argument)
    {
        Statics.GUI_Controllable--;
        float timer = 0.8f;
        while ((timer > 0))
        {
            timer -= RealTime.deltaTime;
            yield return null;
        }
        Statics.GUI_Controllable++;
        UnityEngine.GameObject.Find(receiverGo).SendMessage(eventToExecute, argument);
    }

    /// <summary>
    /// With age protection on, DoRate is not called directly. ShowAgeProtection receives the
    /// receiver "UI Root", the message "DoRate" and argument 0, the same triple WaitAndExecute
    /// takes, which is why DoRate has an int overload.
    /// </summary>
    public virtual void RateButton()
    {
        if (!UberManager.buildInfo.ageProtection)
        {
            this.DoRate(0);
        }
        else
        {
            this.ShowAgeProtection("UI Root", "DoRate", 0);
        }
    }

    public virtual void DoRate(int dummyInt)
    {
        UniRate.Instance.PromptIfNetworkAvailable();
    }

    /// <summary>
    /// Offers the rating screen at most once until promptedRating is cleared, only when the build
    /// enables rating, and never over storage, in-game, monsters, loading, quality check, the
    /// SetRusr dialog or pause. The flag is set before the switch so a second call during the
    /// transition does nothing.
    /// </summary>
    public virtual IEnumerator PromptedForRating()
    {
        UnityEngine.MonoBehaviour.print("PROMPTING FOR RATING");
        if (!Statics.promptedRating && this.currentContainerIndex != (int)Containers.Storage && this.currentContainerIndex != (int)Containers.InGame && this.currentContainerIndex != (int)Containers.Monsters && this.currentContainerIndex != (int)Containers.Loading && this.currentContainerIndex != (int)Containers.QualityCheck && this.currentContainerIndex != (int)Containers.rSUR && this.currentContainerIndex != (int)Containers.Pause && UberManager.buildInfo.rate)
        {
            Statics.promptedRating = true;
            yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.Rate, 1));
        }
    }

    /// <summary>
    /// Tells UniRate to remind the user later, clears the flag so the prompt can appear again, and
    /// goes back to the entry before last in menuIndexSequence. That entry is assumed to be the
    /// screen shown before Rate, so the sequence needs at least two entries.
    /// </summary>
    public virtual void CancelRate()
    {
        UniRate.Instance.SendMessage("UniRateUserWantRemind");
        Statics.promptedRating = false;
        this.StartCoroutine_Auto(this.SwitchContainers(this.menuIndexSequence[this.menuIndexSequence.Count - 2], -1));
    }

    public virtual void DoRate()
    {
        this.StartCoroutine_Auto(this.ThanksAndRate());
    }

    /// <summary>
    /// Keeps the GUI locked for the two-second thank-you, which uses scaled time through
    /// WaitForSeconds. It then asks UniRate to open the rating flow and returns to the previous
    /// container. SwitchContainers is started but not awaited, so control is restored as soon as
    /// the transition begins.
    /// </summary>
    public virtual IEnumerator ThanksAndRate()
    {
        Statics.GUI_Controllable--;
        SoundManager.PlaySFX(SoundManager.Load("Neeko_Yeah"), 0.85f, 1f);
        ((GUI_RateDialog)((GUI_Container)this.menuContainers[(int)Containers.Rate].GetComponent(typeof(GUI_Container))).myPanels[0].GetComponent(typeof(GUI_RateDialog))).SayThanks();
        yield return new UnityEngine.WaitForSeconds(2);
        UniRate.Instance.SendMessage("UniRateUserWantToRate");
        Statics.promptedRating = false;
        this.StartCoroutine_Auto(this.SwitchContainers(this.menuIndexSequence[this.menuIndexSequence.Count - 2], -1));
        Statics.GUI_Controllable++;
    }

    /// <summary>
    /// Freezes the game for the photo: timeScale is 0, sound and the dance are paused, and player
    /// control is lowered. The shot runs as a coroutine on the "Photoshooter" object but is started
    /// from this component, so disabling this component stops it.
    /// </summary>
    public virtual void NeekoPhotoshoot()
    {
        UberManager.stats[(int)Stat.everClickedPhotoshoot] = 1;
        UnityEngine.Time.timeScale = 0;
        SoundManager.Pause();
        this.PauseNeekoDiscoDance();
        this.PauseKamcord();
        UnityEngine.Screen.sleepTimeout = -2;
        Statics.canControl--;
        this.StartCoroutine_Auto(((Photoshooter)UnityEngine.GameObject.Find("Photoshooter").GetComponent(typeof(Photoshooter))).Shoot());
    }

    /// <summary>
    /// Shows the captured texture at a fixed height of 318 with a width that keeps its aspect.
    /// Multiplying by 1f forces float division; for example, 1280×720 gives 1.777…, so the
    /// background is 565×318 after the int cast truncates.
    /// </summary>
    public virtual IEnumerator ShowPhotoshootResult(UnityEngine.Texture2D photoshootTexture)
    {
        UITexture textureObj = ((UITexture)this.menuContainers[(int)Containers.PhotoshootResult].transform.Find("Panel_PhotoshootResult/PhotoshootTexture").gameObject.GetComponent(typeof(UITexture)));
        textureObj.mainTexture = photoshootTexture;
        float aspectR = (photoshootTexture.width * 1f) / (photoshootTexture.height * 1f);
        UIWidget backgroundWidget = ((UIWidget)this.menuContainers[(int)Containers.PhotoshootResult].transform.Find("Panel_PhotoshootResult/PhotoshootTexture/PhotoshootBackground").gameObject.GetComponent(typeof(UIWidget)));
        backgroundWidget.aspectRatio = aspectR;
        backgroundWidget.SetDimensions(((int)((318f) * aspectR)), 318);
        yield return this.StartCoroutine_Auto(this.SwitchContainers((int)Containers.PhotoshootResult, 1));
    }

    /// <summary>
    /// The flag is cleared before sharing, so this share is not treated as an ad share.
    /// </summary>
    public virtual void SharePhotoshoot()
    {
        this.doExpectWechatAdShare = false;
        ((Photoshooter)UnityEngine.GameObject.Find("Photoshooter").GetComponent(typeof(Photoshooter))).ShareToWechat();
    }

    public virtual void DoKamcord()
    {
    }

    public virtual void PauseKamcord()
    {
    }

    public virtual void PauseKamcordToggle()
    {
    }

    public virtual void ResumeKamcord()
    {
    }

    public virtual void ForceFinishKamcord()
    {
    }

    public virtual void KamcordMenu()
    {
    }

    /// <summary>
    /// Records a TalkingData charge request and then asks ChineseIAPsManager to buy. The order id
    /// is the device id, a timestamp to the minute and a random number from 100000 to 999998, since
    /// Random.Range's int maximum is exclusive. It is kept in orderIdString rather than a local
    /// variable.
    /// </summary>
    public virtual void BuyIAP_Item(int itemIndex)
    {
        string text = "n.";
        double num = 0;
        double currencyAmount = 0;
        int num2 = UnityEngine.Random.Range(100000, 999999);
        this.orderIdString = TalkingDataGA.GetDeviceId() + System.DateTime.Now.ToString("yyyyMMddHHmm") + num2.ToString();
        // Index 0, 1 and 2 map to a name, a price in RMB and a gem reward: 3 for 1000, 9 for 4000
        // and 15 for 8000. Any other index keeps "n." and zeros but is still reported and sent.
        if ((itemIndex) == 0)
        {
            text = "HAND OF GEMS";
            currencyAmount = 3;
            num = 1000;
        }
        else
        {
            if ((itemIndex) == 1)
            {
                text = "PILE OF GEMS";
                currencyAmount = 9;
                num = 4000;
            }
            else
            {
                if ((itemIndex) == 2)
                {
                    text = "BOX OF GEMS";
                    currencyAmount = 15;
                    num = 8000;
                }
            }
        }
        UnityEngine.Debug.Log("TDGA OnChargeRequest, orderId-> " + this.orderIdString + " item name-> " + text + " currencyAmt-> " + currencyAmount + " reward-> " + num + " channel-> WDJ");
        TDGAVirtualCurrency.OnChargeRequest(this.orderIdString, text, currencyAmount, "RMB", num, "WDJ");
        // With DontRequireReceiver, SendMessage raises no error if nothing on the object handles
        // "ChinaBuy".
        UnityEngine.GameObject.Find("ChineseIAPsManager").SendMessage("ChinaBuy", itemIndex, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Decides between the item store's confirmation and its shortfall message. The standard model
    /// uses itemPriceCoins. In the fv model, a positive itemFvCoinPrice makes the item cost coins;
    /// otherwise it costs gems. For example, in the fv model with itemFvCoinPrice 0, itemPriceGems
    /// 50 and 30 gems, ShowNoGems is called.
    /// </summary>
    public virtual void TryBuySpecialItem(SpecialItemDef itemDef)
    {
        if (!UberManager.fv)
        {
            if (itemDef.itemPriceCoins <= UberManager.stats[(int)Stat.coins])
            {
                ((GUI_ItemStoreContainer)this.menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowRusr(itemDef);
            }
            else
            {
                if (itemDef.itemPriceCoins > UberManager.stats[(int)Stat.coins])
                {
                    ((GUI_ItemStoreContainer)this.menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowNoCoins();
                }
            }
        }
        else
        {
            if ((itemDef.itemFvCoinPrice) > 0)
            {
                if (itemDef.itemFvCoinPrice <= UberManager.stats[(int)Stat.coins])
                {
                    ((GUI_ItemStoreContainer)this.menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowRusr(itemDef);
                }
                else
                {
                    if (itemDef.itemFvCoinPrice > UberManager.stats[(int)Stat.coins])
                    {
                        ((GUI_ItemStoreContainer)this.menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowNoCoins();
                    }
                }
            }
            else
            {
                if (itemDef.itemPriceGems <= UberManager.stats[(int)Stat.gems])
                {
                    ((GUI_ItemStoreContainer)this.menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowRusr(itemDef);
                }
                else
                {
                    if (itemDef.itemPriceGems > UberManager.stats[(int)Stat.gems])
                    {
                        ((GUI_ItemStoreContainer)this.menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowNoGems();
                    }
                }
            }
        }
    }
}
