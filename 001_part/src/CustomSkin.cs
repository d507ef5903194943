/*
 * Serializable data for one skin: index, skin string, three prices, bought flag.
 */
using System;

[Serializable]
public class CustomSkin
{
    public int skinIndex;
    public string skin;
    public int coinPrice;
    public int gemPrice;
    public int fvCoinPrice;
    public bool isBought;
}
