/*
 * Drives a singleton panel that shows one building's level, production figures and upgrade button,
 * along with a scene of three-slot item rows tied to game levels. Show opens the panel through the
 * panel manager, and Init resolves the building's current record and its next pinji record before
 * filling the view. An upgrade spends item 2, or buys the shortfall through the pay SDK, then adds
 * one to a counter stored under levelKey plus the building id and animates levelFillImg toward the
 * new fraction. When the counter passes the current level, the counter resets and the DataManager
 * level advances. At the last level of a pinji, the panel swaps to the next pinji record.
 * isCanClick blocks the upgrade and close clicks from the moment an upgrade starts until the
 * slider coroutine finishes or the payment fails.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UButton = UnityEngine.UI.Button;
public class BuilderDetailUI : UPanelBase<BuilderDetailUI>
{
    /// <summary>
    /// Panel name handed to UPanelManager.OpenPanel; Show depends on it matching the registered
    /// panel.
    /// </summary>
    public static string c_name = "BuilderDetailUI";
    /// <summary>
    /// Prefix of the saved per-building upgrade counter; the full key is this prefix followed by
    /// curBuilderData.id.
    /// </summary>
    public static string levelKey = "KaiJiaBuilderLevel_";
    UDatabuildConfig curBuilderData;
    public PayButtonConfig upGradePayBtnConfig, oneKeyUpGradePayBtnConfig;
    public GameObject upGradeBtnObj, oneKeyUpGradeBtnObj, maxLevelbtnObj;
    public Image curBuliderImg;
    public GameObject pointerObj;
    public List<Text> curLevelText;
    public Text curProduceCountText, nextProduceCountText;
    public Text curProduceTimeText, nextProduceTimeText;
    public Text nextBuilderNameText;
    /// <summary>
    /// Record of the next pinji for the current building; at pinji 3 it is the current record
    /// itself.
    /// </summary>
    UDatabuildConfig nextPijiBuilderData;
    public Image levelFillImg;
    public Text levelText;
    /// <summary>
    /// Set false by an upgrade click and set true again by RefeshSliderValue or a failed payment,
    /// so only one upgrade runs at a time.
    /// </summary>
    private bool isCanClick = true;

    public override void _Awake()
    {
        base._Awake();
    }
    public CallBack_Void callBack;
    /// <summary>
    /// Opens the panel first, so the singleton Instance exists before Init fills it for the given
    /// building.
    /// </summary>
    public static void Show(UDatabuildConfig builderData, CallBack_Void _callBack)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        UPanelBase<BuilderDetailUI>.Instance.Init(builderData, _callBack);
    }
    public Text priceCountText;
    public GameObject upGradeEffect;
    /// <summary>
    /// Restarts the tween and toggles the effect object off and then on, which replays it even if
    /// it is already active.
    /// </summary>
    public void PlayUpGradeEffect()
    {
        USingletonMono<UPanelManager>.Instance.ShowTips("恭喜，升级成功！");
        doTweenAnim.DORestart(true);
        upGradeEffect.SetActive(false);
        upGradeEffect.SetActive(true);
    }
    public DOTweenAnimation doTweenAnim;
    public List<GameObject> hideObjLst, showObjLst;
    public UIModelHelper roleModelHelper;


    public Image produceImg;
    public GameObject targetProduce;
    public Text numText;
    /// <summary>
    /// Resolves the current building record and its next-pinji record, then builds the view.
    /// RefeshSlider runs before Refesh so that Refesh can still force a full bar in the final
    /// state. ShowObj must run before RefreshBItem, because ShowObj fills the item lists that
    /// RefreshBItem reads.
    /// </summary>
    void Init(UDatabuildConfig builderData, CallBack_Void _callBack)
    {
        transform.setLocalZ(-500);
        curBuilderData = DataManagerBuild.getBuildCurrent(builderData);
        Debug.Log(curBuilderData.name);
        // Pinji 3 is treated as the top grade, so the next-pinji record falls back to the current
        // record.
        if (curBuilderData.pinji != 3)
            nextPijiBuilderData = DataManagerBuild.GetDataByIndex(curBuilderData, curBuilderData.pinji + 1);
        else
            nextPijiBuilderData = curBuilderData;
        RefeshSlider();
        Refesh();
        ShowObj();
        callBack = _callBack;
        StartCoroutine(RefeshAnim());
        StartCoroutine(RefeshMasterAnim());
        RefreshBItem();
    }
    public void OnCloseBtnClick()
    {
        if (isCanClick == false)
            return;
        HidePanelSelf(true);
    }
    public void Refesh()
    {
        RefeshBtnState();
        RefeshBuildInfo();
        RefeshPayConfig();
        RefeshAward();
    }
    public void RefeshAward()
    {
        // production is an underscore-separated string: field 0 is the produced item's id and
        // field 1 is its base count.
        string[] pro = curBuilderData.production.Split('_');
        ImageUtil.SetSprite(produceImg, DataManagerItem.getDataByID(int.Parse(pro[0])).icon);
    }
    public void RefeshSlider()
    {
        // The bar shows the saved counter times the step for the current level. For example, at
        // level 3 with a counter of 2 the bar is 2 × 0.25 = 0.5.
        levelFillImg.fillAmount = UPlayerUtils.GetInt(levelKey + curBuilderData.id, 0) * GetLevelProgress(DataManager.getLevel(curBuilderData));
    }
    /// <summary>
    /// Returns the bar step per upgrade, so levels 1 to 4 need 2, 3, 4 and 5 upgrades to pass. Any
    /// other level returns 0, which keeps the bar empty.
    /// </summary>
    public float GetLevelProgress(int level)
    {
        switch (level)
        {
            case 1:
                return 0.5f;

            case 2:
                return 0.33f;

            case 3:
                return 0.25f;

            case 4:
                return 0.2f;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Grows the bar by 0.02 every 0.01 s until it reaches the target, so going from 0 to 0.5 takes
    /// 25 steps. Image.fillAmount is clamped to 0–1, so a target of 1 ends at exactly 1.
    /// </summary>
    IEnumerator RefeshSliderValue(float targetValue)
    {
        while (levelFillImg.fillAmount < targetValue)
        {
            levelFillImg.fillAmount += 0.02f;
            yield return new WaitForSeconds(0.01f);
        }
        // Releases the click lock taken in OnUpGradeBtnClick once the bar animation ends.
        isCanClick = true;
        // A full bar at the last level of a pinji moves the panel to the next pinji record.
        // StopAllCoroutines also ends this coroutine at the following yield, along with the
        // production loop, so the counter reset below does not run on this path.
        if (levelFillImg.fillAmount >= 1 && DataManager.getLevel(curBuilderData) == (DataManager.getLevelMax(curBuilderData) - 1))
        {
            RefeshAfterMaxLevel();
            StopAllCoroutines();
            yield return new WaitForSeconds(1);
        }
        // The counter has reached level+1 upgrades. It is cleared and the stored level advances by
        // one, so the next upgrade starts a fresh bar.
        if (UPlayerUtils.GetInt(levelKey + curBuilderData.id, 0) == DataManager.getLevel(curBuilderData) + 1)
        {
            levelFillImg.fillAmount = 0;
            UPlayerUtils.Save(levelKey + curBuilderData.id, 0);
            DataManager.setLevel(curBuilderData, (DataManager.getLevel(curBuilderData) + 1));
        }
        Refesh();
    }
    public void OnUpGradeBtnClick()
    {
        if (isCanClick == false)
            return;
        isCanClick = false;
        PayLevelUp(GetPayPrice());
    }
    public int GetPayPrice()
    {
        int price = 0;
        // The coin price of the upgrade pay item is split over the upgrades this level needs,
        // using integer division. For example, 600 coins at level 2 costs 600 / 3 = 200 per
        // upgrade.
        price = DataManager.getPayItem(curBuilderData, UDealPayReason.升级, 1).priceInCoin / (DataManager.getLevel(curBuilderData) + 1);
        return price;
    }
    public void PayLevelUp(int useCount)
    {
        // Shortfall of item 2 against the price. For example, a price of 200 with 150 owned buys
        // 50 through the SDK; the value is unused when the stock is enough.
        int leavelNum = useCount - DataManager.getCount(DataManagerItem.getDataByID(2));
        if (DataManager.getCount(DataManagerItem.getDataByID(2)) < useCount)
        {
            // Only the missing amount is bought. On success, the callback runs the same path as a
            // direct spend.
            UPayItem item = USDKUtils.UPay.GetPayConfigItem(2, leavelNum, UDealPayReason.解锁, false);
            USDKUtils.UPay.Buy(item, 2, leavelNum, PagesId.建造详情, true, callback_dealPay);
        }
        else
        {
            DataManager.useCount(DataManagerItem.getDataByID(2), useCount);
            RefeshAfterPayLevel();
        }
    }
    /// <summary>
    /// Static, so it reaches the panel through the singleton Instance instead of through this.
    /// </summary>
    private static void callback_dealPay(UPayResult reason, int itemID, int itemCount)
    {
        if (reason.code == UPayResultCode.success)
        {
            UPanelBase<BuilderDetailUI>.Instance.RefeshAfterPayLevel();
        }
        else
        {
            // On failure, only the click lock is released; the counter and bar stay unchanged.
            UPanelBase<BuilderDetailUI>.Instance.isCanClick = true;
            Debug.LogError("计费失败代码:" + reason.code + " 信息:" + reason.message + " id:" + itemID + " param:" + itemCount);
        }
    }
    public void RefeshAfterPayLevel()
    {
        // Notifies the caller before the counter changes.
        if (callBack != null)
            callBack();
        PlayUpGradeEffect();
        // Adds one to the saved counter. The new value is then read back to compute the bar
        // target, for example counter 2 at level 1 gives 2 × 0.5 = 1.
        UPlayerUtils.Save(levelKey + curBuilderData.id, UPlayerUtils.GetInt(levelKey + curBuilderData.id, 0) + 1);
        StartCoroutine(RefeshSliderValue(UPlayerUtils.GetInt(levelKey + curBuilderData.id, 0) * GetLevelProgress(DataManager.getLevel(curBuilderData))));

    }
    private void RefeshAfterMaxLevel()
    {
        levelFillImg.fillAmount = 0;
        // The next-pinji record becomes current, and one count of it is added through DataManager.
        curBuilderData = nextPijiBuilderData;
        DataManager.addCount(nextPijiBuilderData, 1);
        // Below pinji 3, the following pinji record is looked up. At pinji 3, nextPijiBuilderData
        // stays equal to curBuilderData.
        if (curBuilderData.pinji != 3)
        {
            nextPijiBuilderData = DataManagerBuild.GetDataByIndex(curBuilderData, curBuilderData.pinji + 1);
            Refesh();
            RefeshSlider();
        }
        else
        {
            // Final state: pinji 3, level max-1, with the counter at level+1. The level text and
            // full bar are forced after the normal refresh, so the refresh cannot overwrite them.
            if (DataManager.getLevel(curBuilderData) == DataManager.getLevelMax(curBuilderData) - 1 && UPlayerUtils.GetInt(levelKey + curBuilderData.id, 0) == DataManager.getLevel(curBuilderData) + 1)
            {
                Refesh();
                RefeshSlider();
                levelText.text = "13";
                levelFillImg.fillAmount = 1;
            }
            else
            {
                Refesh();
                RefeshSlider();
            }
        }
    }
    public void RefeshBuildInfo()
    {
        priceCountText.text = GetPayPrice().ToString();
        // Shows a running level across pinji, four levels per pinji. For example, pinji 2 at level
        // 3 displays 3 + 4 = 7.
        levelText.text = (DataManager.getLevel(curBuilderData) + (curBuilderData.pinji - 1) * 4).ToString();
        nextBuilderNameText.text = nextPijiBuilderData.name;
        for (int i = 0; i < curLevelText.Count; i++)
        {
            curLevelText[i].text = (DataManager.getLevel(curBuilderData)).ToString();
        }
        curProduceCountText.text = (GetBuilderProduceCount(curBuilderData.production, false)).ToString();
        nextProduceCountText.text = (GetBuilderProduceCount(curBuilderData.production, true)).ToString();
        curProduceTimeText.text = (GetBuilderProduceTime(curBuilderData.production, false)).ToString();
        nextProduceTimeText.text = (GetBuilderProduceTime(curBuilderData.production, true)).ToString();

        ImageUtil.SetSprite(curBuliderImg, curBuilderData.buildICON);
        // Same final-state test as RefeshBtnState. It overrides the level text and bar set by the
        // lines above.
        if (curBuilderData.pinji == 3 && DataManager.getLevel(curBuilderData) == DataManager.getLevelMax(curBuilderData) - 1 && UPlayerUtils.GetInt(levelKey + curBuilderData.id, 0) == DataManager.getLevel(curBuilderData) + 1)
        {
            levelFillImg.fillAmount = 1;
            levelText.text = "13";
        }
    }
    void RefeshBtnState()
    {
        // In the final state, only the max-level button is shown and the objects in hideObjLst are
        // hidden. Otherwise the upgrade button is shown, and the one-key button stays hidden in
        // both branches.
        if (curBuilderData.pinji == 3 && DataManager.getLevel(curBuilderData) == DataManager.getLevelMax(curBuilderData) - 1 && UPlayerUtils.GetInt(levelKey + curBuilderData.id, 0) == DataManager.getLevel(curBuilderData) + 1)
        {
            maxLevelbtnObj.SetActive(true);
            upGradeBtnObj.SetActive(false);
            oneKeyUpGradeBtnObj.SetActive(false);
            MaxLevelShow();
        }
        else
        {
            maxLevelbtnObj.SetActive(false);
            upGradeBtnObj.SetActive(true);
            oneKeyUpGradeBtnObj.SetActive(false);
        }
    }
    void RefeshPayConfig()
    {
    }

    /// <summary>
    /// Adds Upproduction once per level above 1, plus one more for the next-level preview. For
    /// example, with base 10, Upproduction 5 and level 3, the current value is 20 and the next is
    /// 25.
    /// </summary>
    public int GetBuilderProduceCount(string production, bool isNext = false)
    {
        string[] pro = production.Split('_');
        if (isNext)
            return int.Parse(pro[1]) + curBuilderData.Upproduction * DataManager.getLevel(curBuilderData);
        else
            return int.Parse(pro[1]) + curBuilderData.Upproduction * (DataManager.getLevel(curBuilderData) - 1);

    }
    /// <summary>
    /// Reads the produce time for the current level, or for level+1 when previewing; the cast to
    /// int drops any fraction.
    /// </summary>
    public int GetBuilderProduceTime(string production, bool isNext = false)
    {
        string[] pro = production.Split('_');
        if (isNext)
            return (int)DataManagerBuild.GetProduceTime(curBuilderData, DataManager.getLevel(curBuilderData) + 1);
        else
            return (int)DataManagerBuild.GetProduceTime(curBuilderData, DataManager.getLevel(curBuilderData));
    }
    private void MaxLevelShow()
    {
        for (int i = 0; i < hideObjLst.Count; i++)
        {
            hideObjLst[i].SetActive(false);
        }
    }
    public void ShowObj()
    {
        // Loads the current role into the model helper before the switch, because each branch
        // plays an Animator state on that model.
        roleModelHelper.Init(DataManager.getDataCurrent(UDataType.role, DataManagerRole.getIDStart()), "role");
        PlayRoleAnim();
        // Each of the six known building names selects a scene index and a matching action clip.
        // Any other name leaves every scene hidden and no item rows set up.
        switch (curBuilderData.name)
        {
            case "幸福饺子":
                HideAnthorShowObj(0);
                // The Animator is taken from the first child of the role model; a cross-fade time
                // of 0 switches to the clip at once.
                roleModelHelper.getModel().transform.GetChild(0).GetComponent<Animator>().CrossFade("action1", 0.0f);
                break;
            case "天天集团":
                HideAnthorShowObj(1);
                roleModelHelper.getModel().transform.GetChild(0).GetComponent<Animator>().CrossFade("action2", 0.0f);
                break;
            case "南博警署":
                HideAnthorShowObj(2);
                roleModelHelper.getModel().transform.GetChild(0).GetComponent<Animator>().CrossFade("action3", 0.0f);
                break;
            case "微爱屋":
                HideAnthorShowObj(3);
                roleModelHelper.getModel().transform.GetChild(0).GetComponent<Animator>().CrossFade("action4", 0.0f);
                break;
            case "僵傀基地":
                HideAnthorShowObj(4);
                roleModelHelper.getModel().transform.GetChild(0).GetComponent<Animator>().CrossFade("action5", 0.0f);
                break;
            case "霸王集团":
                HideAnthorShowObj(5);
                roleModelHelper.getModel().transform.GetChild(0).GetComponent<Animator>().CrossFade("action6", 0.0f);
                break;
        }
    }
    public List<string> buildNames;
    public GameObject curShowbuild;
    public Transform buildParent;
    public void HideAnthorShowObj(int num)
    {
        if (showObjLst == null)
        {
            showObjLst = new List<GameObject>();
        }
        // Pads the list with nulls so that index num exists before it is read.
        if (showObjLst.Count <= num)
        {
            for (int i = showObjLst.Count; i <= num; i++)
            {
                showObjLst.Add(null);
            }
        }
        for (int i = 0; i < showObjLst.Count; i++)
        {
            if (i == num)
            {
                if (showObjLst[i] == null)
                {
                    // Each building scene is loaded from Resources only the first time it is
                    // needed. It is then kept under buildParent with a zero local position and
                    // unit scale.
                    showObjLst[i] = (GameObject)Instantiate(Resources.Load("UIPushBuild/" + buildNames[num]));
                    showObjLst[i].transform.SetParent(buildParent);
                    showObjLst[i].transform.localPosition = Vector3.zero;
                    showObjLst[i].transform.localScale = Vector3.one;
                }
                showObjLst[i].SetActive(true);
                // Runs on every show. InitBDItemList skips slots that are already set up, so
                // listeners are not added twice.
                InitBDItemList(num);
            }
            else
            {
                if (showObjLst[i] != null)
                {
                    if (showObjLst[i].activeSelf)
                    {
                        showObjLst[i].SetActive(false);
                    }
                }

            }
        }
    }
    [HowinInspectorLabel("生产金币动画速度")]
    public float produceTime = 1.0f;
    [HowinInspectorLabel("生产金币动画执行间隔时间")]
    public float produceTimeDelayTime = 1.0f;
    /// <summary>
    /// Loops for the panel's lifetime. After each delay, the produce icon shrinks and flies to
    /// targetProduce, and RefeshAfterAnim then bumps the counter and puts the icon back.
    /// </summary>
    IEnumerator RefeshAnim()
    {
        while (true)
        {
            yield return new WaitForSeconds(produceTimeDelayTime);
            objStartPos = produceImg.transform.position;
            // The shrink finishes 0.1 s before the move, so produceTime needs to exceed 0.1 for
            // the scale duration to stay positive.
            produceImg.transform.DOScale(new Vector3(0, 0, 0), produceTime - 0.1f);
            // OnStepComplete fires when the move tween completes, which restores the icon for the
            // next cycle.
            produceImg.transform.DOMove(targetProduce.transform.position, produceTime).OnStepComplete(RefeshAfterAnim);
        }
    }
    [HowinInspectorLabel("怪物动画执行时间间隔")]
    public float masterAnimDelayTime;
    public Animation masterAnim;
    IEnumerator RefeshMasterAnim()
    {
        while (true)
        {
            yield return new WaitForSeconds(masterAnimDelayTime);
        }
    }
    /// <summary>
    /// Invoked from the component's context menu in the inspector; it only looks up an object by
    /// name and logs it.
    /// </summary>
    [ContextMenu("寻找火球")]
    public void FindChildren()
    {
        GameObject goNormal = GameObject.Find("火球怪_skin");
        Debug.Log(goNormal.name);
    }
    Vector3 objStartPos;
    public void RefeshAfterAnim()
    {
        // numText must hold an integer, because int.Parse throws on anything else.
        int count = int.Parse(numText.text);
        numText.text = (count + 1).ToString();
        produceImg.transform.position = objStartPos;
        produceImg.transform.localScale = new Vector3(1, 1, 1);
    }
    public void PlayRoleAnim()
    {
    }
    private PushItem CurPush;
    List<BuliderDetailItem> BDItemList = new List<BuliderDetailItem>();
    List<PushItem> PushItemList = new List<PushItem>();

    /// <summary>
    /// The lists hold three slots per scene, at index i*3+j, and idx runs one ahead as a 1-based
    /// number. Only the scene at num is set up, and each slot is set up once, by finding its
    /// children by fixed paths and wiring both buttons.
    /// </summary>
    private void InitBDItemList(int num)
    {
        Debug.Log(Time.deltaTime);
        int idx = 0;
        for (int i = 0; i < showObjLst.Count; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                BuliderDetailItem newItem = new BuliderDetailItem();

                PushItem newPushItem = new PushItem();
                //現在第幾個
                int index = i * 3 + j;
                idx++;
                if (BDItemList.Count <= index)
                {
                    BDItemList.Add(null);
                    PushItemList.Add(null);
                }
                if (i == num && BDItemList[index] == null)
                {
                    // Captured per slot, so the click passes the 1-based slot number. For example,
                    // scene 2, child 1 gives index 7 and pushIndex 8.
                    int pushIndex = idx;
                    newItem.BDGo = showObjLst[i].transform.GetChild(j).gameObject;
                    newItem.BDGround = showObjLst[i].transform.GetChild(j).Find("groud").gameObject;
                    newItem.BDArrow = showObjLst[i].transform.GetChild(j).Find("prompt").gameObject;
                    newItem.BDModel = showObjLst[i].transform.GetChild(j).Find("Model").gameObject;
                    newItem.BDBtn = showObjLst[i].transform.GetChild(j).Find("button").gameObject;
                    newItem.BDBtn_Currency = showObjLst[i].transform.GetChild(j).Find("button/PayObj").gameObject;
                    newItem.BDBtn_RMB = showObjLst[i].transform.GetChild(j).Find("button/RmbObj").gameObject;
                    newItem.BDLevelText = showObjLst[i].transform.GetChild(j).Find("levelText").gameObject;
                    newItem.BDBuy = showObjLst[i].transform.GetChild(j).Find("button/buy").gameObject;
                    // The PushItem component on the slot root supplies the gift type and id used
                    // by the buy and can-push checks.
                    newPushItem = newItem.BDGo.GetComponent<PushItem>();
                    if (newItem.BDGo.GetComponent<UButton>() != null)
                    {
                        newItem.BDGo.GetComponent<UButton>().onClick.AddListener(() =>
                        {
                            OpenCheckpoint(pushIndex);
                        });
                    }
                    if (newItem.BDBuy.GetComponent<UButton>() != null)
                    {
                        newItem.BDBuy.GetComponent<UButton>().onClick.AddListener(() =>
                        {
                            BuyPushClick(pushIndex);
                        });
                    }
                    BDItemList[index] = newItem;
                    PushItemList[index] = newPushItem;
                }
            }
        }
    }
    private void OpenCheckpoint(int index)
    {
        // The level config id is the 1-based slot plus 11000, and the item list is read at slot-1.
        // For example, slot 8 gives id 11008 and PushItemList[7].
        UDataLevelConfig levelData = DataManagerLevel.getDataByID(index + 11000);
        CurPush = PushItemList[index - 1];
        // The slot opens only when its level is not above the player's current game level;
        // otherwise a tip is shown.
        if (levelData.level <= LevelModelInterface.GetGameLevelId())
        {
            // When the gift is still unowned and the server flag is set, the purchase is offered
            // first. The panel closes and the level detail opens from the buy callback, which runs
            // whether or not the purchase is confirmed.
            if (IsCanPush(CurPush) && ServerDataControl.instance.IsPackageAllScreen == true)
            {
                Debug.Log(CurPush.PushType.ToString());
                Debug.Log(CurPush.PushID);
                BuyPushItem(CurPush, () =>
                {
                    Debug.Log("购买回调进入");
                    HidePanelSelf(false);
                    LevelDetailUI.Show(levelData);
                });
            }
            else
            {
                Debug.Log("直接进入");
                HidePanelSelf(false);
                LevelDetailUI.Show(levelData);
            }
        }
        else
        {
            USingletonMono<UPanelManager>.Instance.ShowTips("关卡尚未解锁！");
        }
    }
    /// <summary>
    /// Same flow as OpenCheckpoint, but the purchase is offered whenever the gift is unowned,
    /// without the server flag.
    /// </summary>
    private void BuyPushClick(int index)
    {
        UDataLevelConfig levelData = DataManagerLevel.getDataByID(index + 11000);
        CurPush = PushItemList[index - 1];
        if (levelData.level <= LevelModelInterface.GetGameLevelId())
        {
            if (IsCanPush(CurPush))
            {
                Debug.Log(CurPush.PushType.ToString());
                Debug.Log(CurPush.PushID);
                BuyPushItem(CurPush, () =>
                {
                    Debug.Log("购买回调进入");
                    HidePanelSelf(false);
                    LevelDetailUI.Show(levelData);
                });
            }
            else
            {
                Debug.Log("直接进入");
                HidePanelSelf(false);
                LevelDetailUI.Show(levelData);
            }
        }
        else
        {
            USingletonMono<UPanelManager>.Instance.ShowTips("关卡尚未解锁！");
        }
    }
    private void RefreshBItem()
    {
        //这个操蛋的不按id的顺序
        int num = 0;
        // Maps each building id to the first of its three slots in the shared lists. Any id not
        // listed starts at slot 0.
        switch (curBuilderData.id)
        {
            case 12001: num = 15; break;
            case 12004: num = 12; break;
            case 12007: num = 9; break;
            case 12010: num = 6; break;
            case 12013: num = 3; break;
            case 12016: num = 0; break;
        }
        for (int i = num; i < num + 3; i++)
        {
            // Slots not set up for the shown scene are null and skipped.
            if (PushItemList.Count > 0 && PushItemList.Count > i)
            {
                if (PushItemList[i] != null)
                {
                    // With g as the game level id, slot i counts as reached when i ≤ g-1. The buy
                    // button and label show only for reached slots whose gift is still unowned.
                    BDItemList[i].BDBtn.SetActive(i <= LevelModelInterface.GetGameLevelId() - 1 && IsCanPush(PushItemList[i]));
                    BDItemList[i].BDLevelText.SetActive(i <= LevelModelInterface.GetGameLevelId() - 1 && IsCanPush(PushItemList[i]));
                    // The ground shows on slots not yet reached. The model shows on reached slots
                    // that are unowned or that are the latest slot.
                    BDItemList[i].BDGround.SetActive(i > LevelModelInterface.GetGameLevelId() - 1);
                    BDItemList[i].BDModel.SetActive(i <= LevelModelInterface.GetGameLevelId() - 1 && (IsCanPush(PushItemList[i]) || i == LevelModelInterface.GetGameLevelId() - 1));
                    // Both bounds together leave only i == g-1, so the arrow marks the latest
                    // reached slot. For example, with g = 5 the arrow sits on slot 4, slots 0–3
                    // turn grey and slot 4 stays white.
                    BDItemList[i].BDArrow.SetActive(i <= LevelModelInterface.GetGameLevelId() - 1 && i > LevelModelInterface.GetGameLevelId() - 2);
                    if (i <= LevelModelInterface.GetGameLevelId() - 1)
                    {
                        BDItemList[i].BDGo.GetComponent<Image>().color = i <= (LevelModelInterface.GetGameLevelId() - 2) ? Color.grey : Color.white;
                    }
                    RefreshBuyBtn(PushItemList[i], BDItemList[i].BDLevelText, BDItemList[i].BDBtn_Currency, BDItemList[i].BDBtn_RMB);
                }
            }
        }
    }

    /// <summary>
    /// True when the gift's item is not yet owned. Any gift type outside the five handled here
    /// counts as not purchasable.
    /// </summary>
    private bool IsCanPush(PushItem item)
    {
        switch (item.PushType)
        {
            case GiftType.GiftRole:
                return !DataManager.isGet(DataManagerRole.getDataByID(item.PushID));
            case GiftType.GiftWing:
                return !DataManager.isGet(DataManagerWing.getDataByID(item.PushID));
            case GiftType.GiftRide:
                return !DataManager.isGet(DataManagerMount.getDataByID(item.PushID));
            case GiftType.GiftPet:
                return !DataManager.isGet(DataManagerPetConfig.getDataByID(item.PushID));
            case GiftType.GiftWeapon:
                return !DataManager.isGet(DataManagerEquip.getDataByID(item.PushID));

        }
        return false;
    }
    /// <summary>
    /// Routes the purchase through DataManager.dealPay for the gift's type. On confirmation, it
    /// applies the type's side effects, such as making the item current or refreshing the panel.
    /// callBack runs in every case, confirmed or not.
    /// </summary>
    private void BuyPushItem(PushItem item, System.Action callBack = null)
    {
        switch (item.PushType)
        {
            case GiftType.GiftRole:
                Debug.Log("购买角色");
                var curRoleData = DataManagerRole.getDataByID(item.PushID);
                DataManager.dealPay(curRoleData, UDealPayReason.解锁, (IsConfirm) =>
                {
                    if (IsConfirm)
                    {
                        DataManager.setDataCurrent(UDataType.role, curRoleData.id);
                        USingletonMono<UPanelManager>.Instance.ShowTips("恭喜你获得" + curRoleData.name);
                    }
                    if (callBack != null)
                    {
                        callBack();
                    }
                }, PagesId.人物);
                break;
            case GiftType.GiftWing:
                Debug.Log("购买翅膀");
                var warWingData = DataManagerWing.getDataByID(item.PushID);
                DataManager.dealPay(warWingData, UDealPayReason.解锁, (IsConfirm) =>
                {
                    if (IsConfirm)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips(warWingData.name + "购买成功！");
                    }
                    if (callBack != null)
                    {
                        callBack();
                    }
                }, PagesId.翅膀);
                break;
            case GiftType.GiftRide:
                Debug.Log("购买坐骑");
                var curMountData = DataManagerMount.getDataByID(item.PushID);
                DataManager.dealPay(curMountData, UDealPayReason.解锁, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        DataManager.setDataCurrent(UDataType.forRide, curMountData.id);
                        // Besides making the mount current, its id is also written to the
                        // Driver_Id game value.
                        UGameDataManager.setVal(GameData.Driver_Id, curMountData.id);
                        USingletonMono<UPanelManager>.Instance.ShowTips(curMountData.name + "购买成功！");
                    }
                    if (callBack != null)
                    {
                        callBack();
                    }
                }, PagesId.坐骑);
                break;
            case GiftType.GiftPet:
                Debug.Log("购买宠物");
                var petData = DataManagerPetConfig.getDataByID(item.PushID);
                DataManager.dealPay(petData, UDealPayReason.解锁, (IsConfirm) =>
                {
                    if (IsConfirm)
                    {
                        DataManager.setDataCurrent(UDataType.pet, petData.id);
                        UGameDataManager.setVal(GameData.Pet_Id, petData.id);
                        // Saves the purchase time under the pet name plus
                        // PetFarmItem.ProduceTimeKey.
                        UPlayerUtils.Save(petData.name + PetFarmItem.ProduceTimeKey, System.DateTime.Now.ToString());
                        USingletonMono<UPanelManager>.Instance.ShowTips(petData.name + "购买成功！");
                    }
                    if (callBack != null)
                    {
                        callBack();
                    }
                }, PagesId.宠物);
                break;
            case GiftType.GiftWeapon:
                Debug.Log("购买武器");
                var curWeaponData = DataManagerEquip.getDataByID(item.PushID);
                DataManager.dealPay(curWeaponData, UDealPayReason.解锁, (isConfrim) =>
                {
                    if (isConfrim)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips("恭喜你获得" + curWeaponData.name);
                        Refesh();
                    }
                    if (callBack != null)
                    {
                        callBack();
                    }
                }, PagesId.武器);
                break;
        }
    }
    /// <summary>
    /// Finds the label and price widgets by child name, then fills them from the pay config of the
    /// gift's type under the same pay reason used for buying.
    /// </summary>
    private void RefreshBuyBtn(PushItem item, GameObject itemName, GameObject payObj, GameObject payRMB)
    {

        UPayItem config = null;
        Text itemNameText = itemName.transform.Find("ItemName").GetComponent<Text>();
        Text CurIcount = payObj.transform.Find("FragmentCountText").GetComponent<Text>();
        Image PayImg = payObj.transform.Find("PayImg").GetComponent<Image>();
        Text rmbCount = payRMB.transform.Find("RmbCountText").GetComponent<Text>();
        switch (item.PushType)
        {
            case GiftType.GiftRole:
                UDataRole roleData = DataManagerRole.getDataByID(item.PushID);
                config = DataManager.getPayItem(roleData, UDealPayReason.解锁);
                itemNameText.text = "购买" + roleData.name;
                break;
            case GiftType.GiftWing:
                UDataWingsConfig warWingData = DataManagerWing.getDataByID(item.PushID);
                config = DataManager.getPayItem(warWingData, UDealPayReason.解锁);
                itemNameText.text = "购买" + warWingData.name;
                break;
            case GiftType.GiftRide:
                UDataMountConfig curMountData = DataManagerMount.getDataByID(item.PushID);
                config = DataManager.getPayItem(curMountData, UDealPayReason.解锁);
                itemNameText.text = "购买" + curMountData.name;
                break;
            case GiftType.GiftPet:
                UDataPetConfig petData = DataManagerPetConfig.getDataByID(item.PushID);
                config = DataManager.getPayItem(petData, UDealPayReason.解锁);
                itemNameText.text = "购买" + petData.name;
                break;
            case GiftType.GiftWeapon:
                UDataEquip curWeaponData = DataManagerEquip.getDataByID(item.PushID);
                config = DataManager.getPayItem(curWeaponData, UDealPayReason.解锁);
                itemNameText.text = "购买" + curWeaponData.name;
                break;
        }
        // A priceInRMB of -1 means no cash price, so the currency widget is shown; otherwise the
        // cash widget is shown.
        payObj.SetActive(config.priceInRMB == -1);
        payRMB.SetActive(config.priceInRMB != -1);
        if (config.priceInRMB == -1)
        {
            // The coin price is shown unless it is 0, in which case the diamond price and diamond
            // icon are used.
            CurIcount.text = config.priceInCoin == 0 ? config.priceInDiamond + "" : config.priceInCoin + "";
            ImageUtil.SetSprite(PayImg, config.priceInCoin == 0 ? "diamond" : "coin");
        }
        else
        {
            rmbCount.text = config.priceInRMB +"元";
        }
    }
}
