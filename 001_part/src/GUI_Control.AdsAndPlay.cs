/*
 * Drives the store purchase flow, ad and video callbacks, cross-promo screens and the transitions
 * into, back to and out of gameplay for the GUI controller. Purchases check the balance in
 * UberManager.stats, charge it through AwardCoins or AwardGems, then notify the item-store
 * container. Ad callbacks lower and raise Statics.GUI_Controllable in pairs, so each "will show"
 * call must be matched by its "finished" call, or menu input stays blocked. Interstitials are
 * rate-limited through UberManager.adTry and the shownWdjInterstitial flag, which
 * OnApplicationPause also reads. PlayGame, StartInGame and PauseGame are coroutines that wait for
 * SwitchContainers to finish before changing game state.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class GUI_Control : MonoBehaviour
{

   /// <summary>
   /// Chooses the currency from UberManager.fv. When fv is false, the coin price applies. When fv
   /// is true, a positive itemFvCoinPrice is charged in coins, and otherwise the item costs gems
   /// and is also logged to TalkingData. The price is subtracted by passing a negative amount to
   /// the Award method. With itemPriceCoins 50 and 40 coins held, nothing is charged and
   /// ShowNoCoins runs.
   /// </summary>
   public virtual void BuySpecialItem(SpecialItemDef itemDef)
   {
      // Packs the item index and amount into a Vector2 (floats), which is the form AddToOwnedItems
      // takes.
      Vector2 itemDefIV2 = new Vector2(itemDef.itemIndex,itemDef.amount);
      
      if(UberManager.fv == false)
      {
         if(itemDef.itemPriceCoins <= UberManager.stats[(int)Stat.coins])
         {
            AwardCoins(-itemDef.itemPriceCoins);            
            UberManager.AddToOwnedItems(itemDefIV2);
            menuContainers[(int)Containers.ItemStore].GetComponent<GUI_ItemStoreContainer>().BoughtItem(itemDef.itemIndex);
         }
         else if(itemDef.itemPriceCoins > UberManager.stats[(int)Stat.coins])
            menuContainers[(int)Containers.ItemStore].GetComponent<GUI_ItemStoreContainer>().ShowNoCoins();
      }
      else if(UberManager.fv == true)
      {
         if(itemDef.itemFvCoinPrice > 0)
         {
            if(itemDef.itemFvCoinPrice <= UberManager.stats[(int)Stat.coins])
            {
               AwardCoins(-itemDef.itemFvCoinPrice);
               UberManager.AddToOwnedItems(itemDefIV2);
               menuContainers[(int)Containers.ItemStore].GetComponent<GUI_ItemStoreContainer>().BoughtItem(itemDef.itemIndex);            
            }
            else if(itemDef.itemFvCoinPrice > UberManager.stats[(int)Stat.coins])
               menuContainers[(int)Containers.ItemStore].GetComponent<GUI_ItemStoreContainer>().ShowNoCoins();
         }
         else
         {
            if(itemDef.itemPriceGems <= UberManager.stats[(int)Stat.gems])
            {
               AwardGems(-itemDef.itemPriceGems);
               UberManager.AddToOwnedItems(itemDefIV2);
               
               menuContainers[(int)Containers.ItemStore].GetComponent<GUI_ItemStoreContainer>().BoughtItem(itemDef.itemIndex);

               // Only gem purchases look up the consumable's name and report it to the analytics
               // purchase call.
               ConsumableItems cIts = GameObject.Find("ConsumableItemsManager").GetComponent<ConsumableItems>();
               Debug.Log("TDGA Purchase Register: " + cIts.consumableItems[itemDef.itemIndex].name + ", price: " + itemDef.itemPriceGems);
               TDGAItem.OnPurchase(cIts.consumableItems[itemDef.itemIndex].name,1,itemDef.itemPriceGems);
            }
            else if(itemDef.itemPriceGems > UberManager.stats[(int)Stat.gems])
               menuContainers[(int)Containers.ItemStore].GetComponent<GUI_ItemStoreContainer>().ShowNoGems();
         }
      }
   }

   public virtual void ShowVideoForReward()
   {      
      // Music is stopped before the reward video; FinishedVideoReward turns it back on only when
      // the saved musicOn stat is 0.
      GameObject.Find("MusicManager").GetComponent<AudioSource>().Stop();
      
      if(GameObject.Find("AdManager"))
         GameObject.Find("AdManager").SendMessage("ShowV4VAd");         
   }
   
   public virtual void FinishedVideoReward()
   {
      if(UberManager.stats[(int)Stat.musicOn] == 0)
         UberManager.TurnMusic(true);
   }
   
   public virtual void WillShowCbVideoReward()
   {
      // Blocks GUI input while the video plays; FinishedCbVideoReward raises the counter again.
      Statics.GUI_Controllable--;
   }
   
   public virtual void FinishedCbVideoReward()
   {
      if(UberManager.stats[(int)Stat.musicOn] == 0)
         UberManager.TurnMusic(true);
      
      Debug.Log("cb video finished");
      Statics.GUI_Controllable++;
   }

   public virtual void TryInterstitial()
   {      
      // The didEnterKamcord flag skips exactly one call and clears itself, so that return neither
      // counts toward nor shows an interstitial.
      if(Statics.didEnterKamcord)
      {
         Statics.didEnterKamcord = false;
      }
      else
      {
         // No interstitial is counted until all three tutorials have been seen, ads are active and
         // fv is true.
         if(UberManager.stats[(int)Stat.everSeenTutorial] == 0 || UberManager.stats[(int)Stat.everSeenStorageTutorial] == 0 || UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0
             || UberManager.stats[(int)Stat.adsInactive] == 1 || !UberManager.fv)
             return;
            
         // With adTry starting at 0, the first two qualifying calls give 1 and 2, and the third
         // gives 3, which sends the request and resets the count to 0.
         UberManager.adTry ++;
         
         if(UberManager.adTry >= 3)      //----- show an interstitial every 3 tries
         {
             if(GameObject.Find("AdManager"))
                GameObject.Find("AdManager").SendMessage("TryInterstitial");        
                             
             UberManager.adTry = 0;
         }         
      }      
   }
   
   public virtual void AskForInterstitial()
   {
      bool shouldShow = false;
      // Interstitials are requested only while the main menu or pause container is current; other
      // screens leave shownWdjInterstitial unchanged.
      if(currentContainerIndex == (int)Containers.MainMenu || currentContainerIndex == (int)Containers.Pause)
         shouldShow = true;
         
      if(shouldShow)
      {
         if(GameObject.Find("AdManager"))
            GameObject.Find("AdManager").SendMessage("ShowInterstitial");         
         // Tells OnApplicationPause to skip its next resume-triggered attempt, so an ad shown here
         // is not followed by another one on return.
         shownWdjInterstitial = true;
      }
   }
   
   public virtual void WillDisplayCBInterstitial()
   {
      Statics.GUI_Controllable--;
   }
   
   public virtual void StopMusicForInterstitial()
   {
      GameObject.Find("MusicManager").GetComponent<AudioSource>().Stop();
   }

   public virtual void FinishedAdcInterstitial()
   {
      if(UberManager.stats[(int)Stat.musicOn] == 0)
         UberManager.TurnMusic(true);
   }
   
   public virtual void FinishedCbInterstitial()
   {
      Debug.Log("cb interstitial finished");
      Statics.GUI_Controllable++;
   }

   public virtual void OnApplicationPause(bool pauseStatus)
   {
      if( !pauseStatus )
      {
         if(!shownWdjInterstitial)
         {
            // Presetting adTry to 3 makes the increment in TryInterstitial reach 4, so the request
            // goes out right away if the tutorial, ads and fv checks pass.
            UberManager.adTry = 3;  //---- so we'll for sure ask WDJ
            TryInterstitial();         
         }
         else
            shownWdjInterstitial = false;
      }
   }
   
   public virtual void OnApplicationFocus(bool pauseStatus)
   {
      // Only builds with chineseVersion set report sessions. A false argument ends the TalkingData
      // session, and a true one starts it, queues the gems award and sets an anonymous account.
      if(UberManager.buildInfo.chineseVersion)
      {         
         if( !pauseStatus )
            TalkingDataGA.OnEnd();
         else
         {
            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "WDJ");

            StartCoroutine_Auto(ShowWandouijaGemsAward());

            TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
            account.SetAccountType(AccountType.ANONYMOUS);         
         }
      }
   }
   
   public virtual void ShowCrossPromo()
   {
      int promoIdx = -1;
      // Scanning from the end keeps overwriting promoIdx, so it ends on the lowest eligible index.
      // With entry 0 already shown and entries 1 and 2 unshown with images, promoIdx is 1.
      for(int i = GUI_CrossPromoReader.crossPromos.Count - 1; i >= 0 ; i--)
      {
         CrossPromoAd crossPromo = GUI_CrossPromoReader.crossPromos[i];
         if(crossPromo.promoImage && crossPromo.wasShown == false)
            promoIdx = i;
      }
      
      if(promoIdx >= 0)
      {
         // Each promo is marked as shown and its link is stored in currentAppUrl, which
         // DoOpenAppPage later opens.
         pauseFinishMenu = true;

         menuContainers[(int)Containers.CrossPromo].GetComponent<GUI_CrossPromo>().SetPromoAd(GUI_CrossPromoReader.crossPromos[promoIdx].promoImage);      
         GUI_CrossPromoReader.currentAppUrl = GUI_CrossPromoReader.crossPromos[promoIdx].promoLink;
         GUI_CrossPromoReader.crossPromos[promoIdx].wasShown = true;
            
         StartCoroutine_Auto(SwitchContainers((int)Containers.CrossPromo,1));
      }
   }
   
   public virtual void OpenAppPage()
   {
      // With ageProtection on, the open is deferred through ShowAgeProtection, which is given the
      // target object name, the method name and its argument.
      if(!UberManager.buildInfo.ageProtection)
         DoOpenAppPage(0);
      else
         ShowAgeProtection("UI Root","DoOpenAppPage",0);      
   }
      
   /// <summary>
   /// The int argument is unused; the method is called by name through ShowAgeProtection with an
   /// argument. It opens whatever URL ShowCrossPromo last stored.
   /// </summary>
   public virtual void DoOpenAppPage(int dummyInt)
   {
      Debug.Log("app url: " + GUI_CrossPromoReader.currentAppUrl);
      Application.OpenURL(GUI_CrossPromoReader.currentAppUrl);
   }
   
   public virtual void MoreGamesMenu()
   {
      // An empty promo list plays the no-connection tween on the main menu's More Games button
      // instead of opening the screen.
      if(GUI_CrossPromoReader.crossPromos.Count > 0)
      {
         StartCoroutine_Auto(SwitchContainers((int)Containers.MoreGames,1));
         
         menuContainers[(int)Containers.MoreGames].GetComponent<GUI_MoreGames>().SetMoreGames();
      }
      else
      {
         GameObject BtnMoreGamesNoConnection = menuContainers[(int)Containers.MainMenu].transform.Find("Panel_MainMenu/Carousel/Carrier/Btn_MoreGames/Sprt_NoConnection").gameObject;
         BtnMoreGamesNoConnection.GetComponent<UIPlayTween>().Play(true);        
      }
   }
   
   public virtual void Uncontrol()
   {      
      Statics.GUI_Controllable--;
   }
   
   public virtual void DoControl()
   {      
      Statics.GUI_Controllable++;
   }

   /// <summary>
   /// Blocks GUI input and keeps the screen awake while the loading container is shown.
   /// Per-playthrough counters are reset here before switching.
   /// </summary>
   public virtual IEnumerator PlayGame()
   {
      Screen.sleepTimeout = SleepTimeout.NeverSleep;
      Statics.GUI_Controllable--;
      Statics.secondsPlayed = 0;
      UberManager.caughtInPlaythroughNo = 0;
      UberManager.caughtInPlaythrough.Clear();

      yield return StartCoroutine_Auto(SwitchContainers((int)Containers.Loading,1));

      itemCarousel.GetComponent<GUI_Carousel>().SetOwnedItems();

      // In testingUI mode the scene is not reloaded. After a fixed 3-second wait it sets up the
      // in-game container, monster and bugs directly.
      if(testingUI)
      {
         yield return new WaitForSeconds(3);
         yield return StartCoroutine_Auto(SwitchContainers((int)Containers.InGame,1));

         GameObject.Find("__UberManager").GetComponent<UberManager>().SetLoadedMonster();
         GameObject.Find("__Gameplay").GetComponent<HideAndSeek>().SetBugs();
         StopInGameConfetti();
         StartCoroutine_Auto(SetHiddenGuiBugs());
         StartCoroutine_Auto(SetCustomizationCarousels());
      }
      else
      {
         gameObject.GetComponent<InputController>().BreakInput();
         // Input is broken off before the scene load so that no touch carries over into the new
         // scene.
         Application.LoadLevel(2);
      }

      // Control is given back and the play timer starts. Any open customization or accessory menu
      // is then closed, and the carousel tutorial is marked as seen.
      Statics.GUI_Controllable++;
      gameSecondsTimerActive = true;

      if(Statics.inCustomizationMenu)
         ToggleCustomizationMenu();
      if(Statics.inAcsrMenu)
         ToggleAcsrMenu();

      if(UberManager.stats[(int)Stat.everSeenNeekoCarouselTutorial] == 0)
         UberManager.stats[(int)Stat.everSeenNeekoCarouselTutorial] = 1f;
   }

   public virtual IEnumerator StartInGame()
   {
      hideAndSeek = GameObject.Find("__Gameplay").GetComponent<HideAndSeek>();

      // The decrement here and the increment at the end are both skipped in testingUI mode, so the
      // counter stays balanced either way.
      if(!testingUI)
         Statics.GUI_Controllable--;

      // An "Undefined" quality starts the quality check without waiting on it, and the monster and
      // bug setup in the other branch does not run.
      if(!testingUI && quality == "Undefined")
      {
         StartCoroutine_Auto(SwitchContainers((int)Containers.QualityCheck,1));
         StartCoroutine_Auto(GameObject.Find("__UberManager").GetComponent<UberManager>().CheckQuality());
      }
      else if(!testingUI)
      {
         GameObject.Find("__UberManager").GetComponent<UberManager>().SetLoadedMonster();
         hideAndSeek.SetBugs();

         // Waits about one second, counted with RealTime.deltaTime instead of a WaitForSeconds,
         // before switching to the in-game container.
         float waitTime = 1;
         while(waitTime > 0)
         {
            waitTime -= RealTime.deltaTime;
            yield return null;
         }

         yield return StartCoroutine_Auto(SwitchContainers((int)Containers.InGame,1));

         StopInGameConfetti();
         StartCoroutine_Auto(SetHiddenGuiBugs());
         StartCoroutine_Auto(SetCustomizationCarousels());
      }

      // If the scripted tutorial has not been seen, the hand stays hidden. If the scripted one has
      // been seen but the basic tutorial has not, the hand is hidden and ForceTutorial runs.
      // Otherwise the hand's parent shows only for monster 1, and the hand itself shows until the
      // tutorial has been clicked.
      if(UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
         tutorialHand.transform.parent.gameObject.SetActive(false);
      else if(UberManager.stats[(int)Stat.everSeenTutorial] == 0)
      {
         tutorialHand.transform.parent.gameObject.SetActive(false);
         StartCoroutine_Auto(ForceTutorial());
      }
      else
      {
         if(UberManager.loadedMonster == 1)
            tutorialHand.transform.parent.gameObject.SetActive(true);

         DeactivateTutorialAtStart();

         if(UberManager.stats[(int)Stat.everClickedTutorial] == 0)
            tutorialHand.SetActive(true);
         else
            tutorialHand.SetActive(false);
      }

      hideAndSeek.storageIcon = storageIcon;

      if(Camera.main)
         Camera.main.enabled = true;
      // Bugs face the main camera, so this must run after the camera is enabled.
      UberManager.bugsLookAt = Camera.main.transform;
      UberManager.caughtInPlaythroughNo = 0;

      if(!testingUI)
         Statics.GUI_Controllable++;
   }

   public virtual IEnumerator ReturnToGame()
   {
      yield return StartCoroutine_Auto(SwitchContainers((int)Containers.InGame,1));

      StopInGameConfetti();
      StartCoroutine_Auto(SetHiddenGuiBugs());
      StartCoroutine_Auto(SetCustomizationCarousels());
   }

   public virtual IEnumerator SetCustomizationCarousels()
   {
      // loadedMonster is 1-based, hence the minus one when indexing the saved arrays; a monster
      // value of 3 reads slot 2.
      color_1_Carousel.GetComponent<GUI_Carousel>().SetColorItems(Convert.ToInt32(UberManager.customSavedColors_1_Ints[UberManager.loadedMonster - 1]));
      color_2_Carousel.GetComponent<GUI_Carousel>().SetColorItems(Convert.ToInt32(UberManager.customSavedColors_2_Ints[UberManager.loadedMonster - 1]));
      color_3_Carousel.GetComponent<GUI_Carousel>().SetColorItems(Convert.ToInt32(UberManager.customSavedColors_3_Ints[UberManager.loadedMonster - 1]));
      color_Eye_Carousel.GetComponent<GUI_Carousel>().SetColorItems(Convert.ToInt32(UberManager.customSavedColors_Eyes_Ints[UberManager.loadedMonster - 1]));

      for(acsrsCarouselIdx = 0; acsrsCarouselIdx < acsrsCarousels.Length; acsrsCarouselIdx++)
      {
         GUI_Carousel acsrsCarousel = acsrsCarousels[acsrsCarouselIdx].GetComponent<GUI_Carousel>();
         // Every accessory carousel gets the same saved string and reads its own part through the
         // carousel index passed alongside it.
         string savedAcsrs = Convert.ToString(UberManager.customSavedAcsrs_Strings[UberManager.loadedMonster - 1]);
         acsrsCarousel.SetAcsrItems(savedAcsrs, acsrsCarouselIdx);
      }

      // The skins carousel is filled one frame after the others.
      yield return null;

      skins_Carousel.GetComponent<GUI_Carousel>().SetSkinItems(Convert.ToInt32(UberManager.customSavedSkins_Ints[UberManager.loadedMonster - 1]));
   }

   public virtual IEnumerator PositionCustomizationCarousels()
   {
      HideIngameMessage(0);

      color_1_Carousel.GetComponent<GUI_Carousel>().PositionCarousel(Convert.ToInt32(UberManager.customSavedColors_1_Ints[UberManager.loadedMonster - 1]));
      color_2_Carousel.GetComponent<GUI_Carousel>().PositionCarousel(Convert.ToInt32(UberManager.customSavedColors_2_Ints[UberManager.loadedMonster - 1]));
      color_3_Carousel.GetComponent<GUI_Carousel>().PositionCarousel(Convert.ToInt32(UberManager.customSavedColors_3_Ints[UberManager.loadedMonster - 1]));
      color_Eye_Carousel.GetComponent<GUI_Carousel>().PositionCarousel(Convert.ToInt32(UberManager.customSavedColors_Eyes_Ints[UberManager.loadedMonster - 1]));

      for(acsrsCarouselIdx = 0; acsrsCarouselIdx < acsrsCarousels.Length; acsrsCarouselIdx++)
      {
         int savedAcsrIndex = CustomizationAccessories.ReadSavedAcsrsAt(UberManager.loadedMonster - 1, acsrsCarouselIdx);
         GUI_Carousel acsrsCarousel = acsrsCarousels[acsrsCarouselIdx].GetComponent<GUI_Carousel>();
         int carouselPos = 0;
         // The loop finds the button whose acsrIndex matches the saved accessory. If several
         // match, the last one wins, and if none match the carousel falls back to position 0.
         for(int i = 0; i < acsrsCarousel.orderedButtons.Count; i++)
         {
            if(acsrsCarousel.orderedButtons[i].GetComponent<GUI_AcsrBtn>().myAcsrItem.acsrIndex == savedAcsrIndex)
               carouselPos = i;
         }
         acsrsCarousel.PositionCarousel(carouselPos);
      }

      yield return null;

      skins_Carousel.GetComponent<GUI_Carousel>().PositionCarousel(Convert.ToInt32(UberManager.customSavedSkins_Ints[UberManager.loadedMonster - 1]));
   }

   public virtual IEnumerator PauseGame()
   {
      // Blocks gameplay control and lets the screen sleep, then waits for the pause container to
      // finish switching.
      ctCnt = 0;
      PauseKamcord();
      Screen.sleepTimeout = SleepTimeout.SystemSetting;
      Statics.canControl--;

      yield return StartCoroutine_Auto(SwitchContainers((int)Containers.Pause,1));

      // The time scale is set to 0 only after the switch, so the container transition runs at
      // normal speed before the game freezes.
      Time.timeScale = 0;
      SoundManager.Pause();
      PauseNeekoDiscoDance();
   }

}
