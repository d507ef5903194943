/*
 * Fills the linked carousel with more-games entries and then shows it.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_MoreGames : MonoBehaviour
{
    public GUI_Carousel myCarousel;
    public GUI_MoreGames()
    {
    }

    public virtual void SetMoreGames()
    {
        this.myCarousel.SetMoreGames();
        // Activated only after SetMoreGames has filled it.
        this.myCarousel.gameObject.SetActive(true);
    }

    public virtual void Main()
    {
    }
}
