// Stands in for the channel billing SDK's payment manager: every real-money charge answers unpaid (计费失败); only a test's own AnswerPaidForTest makes it answer paid.
using System;
using UnityEngine;

/// <summary>
/// Each charge finishes inside the call that starts it. The listener runs while IsCanPay is false,
/// and the callback runs after it is true again. Paid totals and success counts are kept in
/// PlayerPrefs, with today's total under a key that includes the date.
/// </summary>
public class UPayment : MonoBehaviour
{
    public static UPayment Instance { get; set; }
    /// <summary>Test hook: while true, charges answer paid. Nothing in the game or host sets it.</summary>
    public static bool AnswerPaidForTest { get; set; }
    public UPaymentSDK paySDK { get; set; }
    private UOnStartPayListener listener;
    private bool paying;

    public float TotalPay { get { return PlayerPrefs.GetFloat("UPaymentTotalPay", 0f); } }
    public float TodayPay { get { return PlayerPrefs.GetFloat(TodayKey, 0f); } }
    public bool IsCanPay { get { return !paying; } }
    static string TodayKey { get { return "UPaymentTodayPay" + DateTime.Today.ToString("yyyyMMdd"); } }

    public void SetPaymentListener(UOnStartPayListener listener) { this.listener = listener; }

    /// <summary>Charges the real-money price of the item's pay config; when paid, the item is given here, as the SDK does.</summary>
    public void StartPayment(int itemId, int count, UDealPayReason reason, bool needCheckConfirm, Action<UPayResult, int, int> callback, ULogData logData)
    {
        UPayItem item = UPaymentConfigManager.GetPayConfigItem(itemId, count, reason);
        // A missing item, or a price of zero or less, answers 配置未找到 with -1 and -1 and charges
        // nothing.
        if (item == null || item.priceInRMB <= 0)
        {
            Answer(callback, UPayResultCode.配置未找到, "物品" + itemId + "没有计费点", -1, -1);
            return;
        }
        UPayResult result = Charge(item.chargeId, item.priceInRMB, logData);
        if (result.code == UPayResultCode.计费成功) item.GiveReward();
        Answer(callback, result.code, result.message, (int)item.priceInRMB, (int)UPayType.计费点);
    }

    public void StartLargePayment(int chargeId, Action<UPayResult, int, int> callback, ULogData logData, string channel)
    {
        UChargeItem charge = UPaymentConfigManager.GetCharge(chargeId);
        if (charge == null)
        {
            Answer(callback, UPayResultCode.配置未找到, "计费点" + chargeId + "未找到", -1, -1);
            return;
        }
        Debug.Log("UPayment: 大额计费点 " + chargeId + " 渠道 " + channel);
        UPayResult result = Charge(chargeId, charge.price, logData);
        if (result.code == UPayResultCode.计费成功) PlayerPrefs.SetInt("UPaymentHasLarge", 1);
        Answer(callback, result.code, result.message, (int)charge.price, (int)UPayType.计费点);
    }

    /// <summary>Whether the player has paid a large charge point.</summary>
    public bool HasLargeCharge() { return PlayerPrefs.GetInt("UPaymentHasLarge", 0) == 1; }

    public int GetPaySuccessTimes(int chargeId) { return PlayerPrefs.GetInt("UPaymentTimes" + chargeId, 0); }

    UPayResult Charge(int chargeId, float price, ULogData logData)
    {
        paying = true;
        if (paySDK != null) paySDK.curChargeId = chargeId;
        if (listener != null) listener(chargeId);
        UPayResult result = new UPayResult();
        if (AnswerPaidForTest)
        {
            result.code = UPayResultCode.计费成功;
            result.message = "计费点" + chargeId + "支付成功";
            PlayerPrefs.SetFloat("UPaymentTotalPay", TotalPay + price);
            PlayerPrefs.SetFloat(TodayKey, TodayPay + price);
            PlayerPrefs.SetInt("UPaymentTimes" + chargeId, GetPaySuccessTimes(chargeId) + 1);
        }
        else
        {
            result.code = UPayResultCode.计费失败;
            result.message = "计费点" + chargeId + "未支付";
        }
        Debug.Log("UPayment: 计费点 " + chargeId + " " + price + "元 " + logData + " -> " + result.code);
        paying = false;
        return result;
    }

    static void Answer(Action<UPayResult, int, int> callback, UPayResultCode code, string message, int param1, int param2)
    {
        UPayResult result = new UPayResult();
        result.code = code;
        result.message = message;
        if (callback != null) callback(result, param1, param2);
    }
}
