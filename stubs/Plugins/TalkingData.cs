// Stand-in for the TalkingData game-analytics SDK (TalkingDataGA, TDGAAccount, TDGAItem,
// TDGAVirtualCurrency, AccountType). Nothing is sent anywhere: every call is logged, one line per
// call (e.g. "TalkingData: OnReward 5 Cleared MiniGame").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public enum AccountType { ANONYMOUS }

public static class TalkingDataGA
{
    internal static void Record(params object[] parts)
    {
        Debug.Log("TalkingData: " + string.Join(" ", parts.Select(p => Convert.ToString(p, CultureInfo.InvariantCulture))));
    }

    public static void OnStart(string appId, string channelId)
    {
        Record("OnStart", appId, channelId);
    }

    public static void OnEnd()
    {
        Record("OnEnd");
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Record("OnEvent", actionId, parameters == null ? "" : string.Join(",", parameters.Select(kv => kv.Key + "=" + kv.Value)));
    }

    // A stable id for this machine: a hash of its name and user.
    public static string GetDeviceId()
    {
        // Unlike the SDK's device id, this one is made locally from the machine and user names, so
        // it is the same on every run for that pair; the first 16 bytes of the hash become 32
        // lowercase hex digits.
        byte[] h = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
        return Convert.ToHexString(h, 0, 16).ToLowerInvariant();
    }
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Record("SetAccount", accountId);
        return new TDGAAccount();
    }

    public void SetAccountType(AccountType type)
    {
        TalkingDataGA.Record("SetAccountType", type);
    }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int number, double price)
    {
        TalkingDataGA.Record("OnPurchase", item, number, price);
    }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        TalkingDataGA.Record("OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        TalkingDataGA.Record("OnChargeSuccess", orderId);
    }

    public static void OnReward(double virtualCurrencyAmount, string reason)
    {
        TalkingDataGA.Record("OnReward", virtualCurrencyAmount, reason);
    }
}
