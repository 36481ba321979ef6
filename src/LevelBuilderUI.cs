/*
 * Drives the level-select panel. Show switches the music to the menu track when flagged, opens the
 * panel, picks the level id and calls Init. Init rebuilds one level item per level config,
 * refreshes the currency texts, step markers and speech or guide, then sizes the grid and scrolls
 * it to that level. While the panel is enabled, DataManager changes refresh the coin and diamond
 * texts. A gift entry with a daily cap picks a random gift type from what the player still lacks,
 * and a coroutine started in Start marks one building item as lacking.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class LevelBuilderUI : UPanelBase<LevelBuilderUI>
{
    public static string c_name = "LevelBuilderUI";

    /// <summary>
    /// 关卡参数
    /// </summary>
    public List<UILevelItem> levelLst = new List<UILevelItem>();
    public GameObject levelItemObj;
    public Transform levelItemParent;
    private List<UDataLevelConfig> levelDataLst;

    /// <summary>
    /// 右上角信息条
    /// </summary>
    public Text coinCountText;
    public Text dimonCountText;

    /// <summary>
    /// 升级步骤图
    /// </summary>
    public List<LevelUIStepItem> levelStepItemLst;

    public Material greyMaterial;
    [DortanorInspectorLabel("是否解锁所有关卡")]
    public bool isNeedUnLockAllLevel = false;

    /// <summary>
    /// 推送入口位置
    /// </summary>
    public GameObject driverPushObj;
    public GameObject wingPushObj;
    public GameObject giftObj;
    [DortanorInspectorLabel("每日礼包最大点击次数")]
    public int maxPacCount = 20;
    /// <summary>
    /// 当前推送的特权卡类型
    /// </summary>
    private int showPackageId = 0;
    public Vector3 builderItemPos;
    /// <summary>
    /// Set in Start, so it stays null until the first Start of this panel has run.
    /// </summary>
    public static LevelBuilderUI instnace;
    public Transform mTansform;
    public RectTransform mRectTransform;
    public GridLayoutGroup group;
    private float size = 80;
    private float space = 0;
    /// <summary>
    /// Holds the level id used for scrolling; MoveLevelItemGrid overwrites it with curLevelId on
    /// each call.
    /// </summary>
    private int sliderIndex = 8;
    private int curLevelId;
    /// <summary>
    /// The grid's local x at Awake; every scroll is measured from this value, not from the current
    /// position.
    /// </summary>
    private float levelItemStartX;
    public List<UIBuilderItem> builderItemLst;
    /// <summary>
    /// Rebuilt on each GetGiftIndex call with the gift types still available, so it never keeps
    /// entries from an earlier call.
    /// </summary>
    private List<int> giftLst = new List<int>();
    #region 共有静态方法

    /// <summary>
    /// The coroutine waits for the end of the frame before reading building data and marking
    /// builder items.
    /// </summary>
    private void Start()
    {
        instnace = this;
        StartCoroutine(RefeshBuilderLackObj());
    }
    /// <summary>
    /// A negative _curLevelId means no level was requested, so the current game level id is used
    /// instead.
    /// </summary>
    public static void Show(bool isNeedSpeak = true, int _curLevelId = -1)
    {
        // The music switch runs when either the static flag or the saved value of 1 is set, and it
        // clears both so it runs only once.
        if (MusicManager.isNeedPlayBgm || UPlayerUtils.GetInt("IsNeedPlayBgm", 0) == 1)
        {
            MusicManager.instance.StopBGM();
            MusicManager.isNeedPlayBgm = false;
            UPlayerUtils.Save("IsNeedPlayBgm", 0);
            MusicManager.instance.PlayMenuBGM();
        }
        // The panel is opened before Instance is used. curLevelId is set before Init, so
        // MoveLevelItemGrid scrolls to the requested level.
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        if (_curLevelId < 0)
        {
            _curLevelId = LevelModelInterface.GetGameLevelId();
        }
        Instance.curLevelId = _curLevelId;
        Instance.Init(isNeedSpeak);
    }
    #endregion

    #region 重写方法
    public override void _Awake()
    {
        levelItemStartX = levelItemParent.localPosition.x;
    }

    public override void _OnEnable()
    {

        // Pairs with the removeListener in _OnDisable, so the listener is only registered while
        // the panel is enabled.
        DataManager.addListener(this.listener);
        specialBackFunction = OnCloseBtnClick;
        // Each enable goes through GetGiftIndex, which adds one to the day's gift counter whenever
        // the gift entry is shown.
        RefeshGift();
    }

    public override void _OnDisable()
    {
        base._OnDisable();

        DataManager.removeListener(this.listener);
    }
    #endregion
    #region 系统方法
    /// <summary>
    /// Ignores the changed id and refreshes both currency texts.
    /// </summary>
    void listener(int id)
    {
        RefeshStoreItem();
    }

    public void RefeshStoreItem()
    {
        dimonCountText.text = (DataManager.getCount((int)EnumRechargeType.diamond)).ToString();
        coinCountText.text = (DataManager.getCount((int)EnumRechargeType.gold)).ToString();
    }


    #endregion
    /// <summary>
    /// The order matters. RefeshSpeak reads levelLst[0], so InitLevelItemGrid must run first, and
    /// SetTransSize sizes the grid from the child count before MoveLevelItemGrid scrolls it.
    /// </summary>
    public void Init(bool isNeedSpeak = true)
    {
        RefreshPackagePush();
        RefeshStoreItem();
        InitLevelItemGrid();
        RefeshSpeak(isNeedSpeak);
        SetTransSize();
        RefeshStepItem();
        MoveLevelItemGrid();
    }

    /// <summary>
    /// 刷新特权卡推送
    /// </summary>
    public void RefreshPackagePush()
    {
        //是否有未开启的驭兽
        bool isMount = DataManagerMount.getDataByCondition(_mountData => !DataManager.isGet(_mountData)).Count > 0;
        //是否有未获得的翅膀
        bool isWing = DataManagerWing.getDataByCondition(_WingData => !DataManager.isGet(_WingData)).Count > 0;
    }
    public void RefeshStepItem()
    {
        int id = LevelModelInterface.GetGameLevelId();
        for (int i = 0; i < levelStepItemLst.Count; i++)
        {
            // Steps with an index below the current level id are passed true. With id 3, steps 0
            // to 2 get true and the rest get false.
            if (i < id)
            {
                levelStepItemLst[i].Init(true);
            }
            else
            {
                levelStepItemLst[i].Init(false);
            }
        }
    }
    public void RefeshSpeak(bool isNeedSpeak = true)
    {
        if (isNeedSpeak)
        {
            UISpeak.Show(13001, null, null);
        }
        else
        {
            // Without speech, the guide's callback is the first level item's click handler, so
            // levelLst must not be empty here.
            UIGuideManager.instance.ShowUIGuide(PageID.选关界面, levelLst[0].OnLevelBtnClick);
        }

    }
    private void InitLevelItemGrid()
    {
        levelItemParent.UIDeleteAllChild();
        levelLst.Clear();
        // The predicate accepts every config, so one level item is built for each level in the
        // data.
        levelDataLst = DataManagerLevel.getDataByCondition(_levelData => { return true; });
        for (int i = 0; i < levelDataLst.Count; i++)
        {
            GameObject item = Instantiate(levelItemObj);
            // Passing false keeps the prefab's local layout values, so the GridLayoutGroup places
            // the item.
            item.transform.SetParent(levelItemParent, false);
            // levelLst keeps the same order as levelDataLst.
            levelLst.Add(item.GetComponent<UILevelItem>());
            item.GetComponent<UILevelItem>().Init(levelDataLst[i].id);
        }
    }
    public void RefeshLevelGrid()
    {
    }


    public void OnCloseBtnClick()
    {
        HidePanelSelf();
        ModelShow.Show();
        RoleUI.Show();
    }
    public void OnClickStoreBtn()
    {
        ShopUI.Show();
    }
    public void OnClickPackagePush()
    {
        // When showPackageId is 0 this shows the ride gift; any other value shows the wing gift.
        if (showPackageId == 0) {
            UIReward.Show(GiftType.GiftRide, false);
        } else {
            UIReward.Show(GiftType.GiftWing, false);
        }
    }
    private void SetTransSize()
    {
        size = group.cellSize.x;
        space = group.spacing.x;
        Vector2 newV = mRectTransform.sizeDelta;
        // The width is child count times (cell width + spacing - 17). With 10 children, a cell of
        // 200 and spacing of 10, the width is 1930.
        newV.x = mTansform.childCount * (size + space - 17);
        mRectTransform.sizeDelta = newV;
    }
    public void MoveLevelItemGrid()
    {
        sliderIndex = curLevelId;
        if (sliderIndex <= 2)
        {
            return;
        }
        size = group.cellSize.x;
        space = group.spacing.x;
        // Level ids 0 to 2 leave the grid in place. Higher ids shift it left by (id - 2) pitches
        // over 0.8 s, so id 5 with a pitch of 193 moves 579 units. The move is from the grid's
        // starting position, so opening the panel again brings it to the same place.
        levelItemParent.DOLocalMoveX(levelItemStartX - (sliderIndex - 2) * (size + space - 17), 0.8f);
    }
    public void RefeshGift()
    {
        GetGiftIndex();
    }

    /// <summary>
    /// 0为默认礼包；1为驭兽礼包；2为宠物礼包；3为铠甲英雄礼包；-1为今日已达上限
    /// </summary>
    /// <returns></returns>
    public int GetGiftIndex()
    {
        giftLst.Clear();
        {
            List<UDataMountConfig> unOpenMounts = DataManagerMount.getDataByCondition(_mountData =>
                {
                    return !DataManager.isGet(_mountData);
                });

            List<UDataPetConfig> unOpenPets = DataManagerPetConfig.getDataByCondition(_petData =>
                {
                    // Only every third pet config counts, starting from the start id: offsets 0,
                    // 3, 6 and so on.
                    if ((_petData.id - DataManagerPetConfig.getIDStart()) % 3 == 0)
                    {
                        if (DataManager.isGet(_petData))
                            return false;
                        else
                            return true;

                    }
                    return false;
                });

            if (unOpenMounts.Count > 0)
            {
                giftLst.Add(1);
            }
            if (unOpenPets.Count > 0)
            {
                giftLst.Add(2);
            }
            // Type 3 is offered while the player holds none of item config 107.
            if (!(DataManager.getCount(DataManagerItem.getDataByID(107)) > 0))
            {
                giftLst.Add(3);
            }
            // The key includes the year and day of year, so each new day starts with a new counter
            // at 0.
            int pushPackageDay = UPlayerUtils.GetInt("PushPackageDay" + System.DateTime.Today.Year + System.DateTime.Today.DayOfYear,
                0);
            // The entry stays visible while the stored count is at most maxPacCount. With 20,
            // counts 0 to 20 show it, which is 21 times a day; after the save that stores 21, it
            // returns -1.
            if (giftLst.Count > 0 && pushPackageDay <= maxPacCount)
            {
                giftObj.SetActive(true);
                int rand = UnityEngine.Random.Range(0, giftLst.Count);
                UPlayerUtils.Save("PushPackageDay" + System.DateTime.Today.Year + System.DateTime.Today.DayOfYear,
                    ++pushPackageDay);
                // When the server flag is false, 0 is returned even if lacking gifts exist, and
                // the counter has already been increased.
                if (!ServerDataControl.instance.PushRmbId)
                {
                    return 0;
                }
                return giftLst[rand];
            }
            else
            {
                giftObj.SetActive(false);
                return -1;
            }
        }
    }
    public void OnGiftBtnClick()
    {
        // The click calls GetGiftIndex again, so it rerolls the random type and uses up one more
        // of the day's count.
        switch (GetGiftIndex())
        {
            case 1:
                USDKUtils.ULogSender.SendPageLog(true, c_name, DriveGiftUI.c_name);
                DriveGiftUI.Show();
                UIReward.Show(GiftType.GiftRide, false);
                break;
            case 2:
                USDKUtils.ULogSender.SendPageLog(true, c_name, "UIPackagePet");
                UIPackagePet.Show();
                UIReward.Show(GiftType.GiftPet, false);
                break;
            case 3:
                USDKUtils.ULogSender.SendPageLog(true, c_name, UIPackageArmorHero.c_name);
                UIPackageArmorHero.Show();
                UIReward.Show(GiftType.GiftArmorHero, false);
                break;
            // Type 0 shows only the ride reward, without a page log or a package panel.
            case 0:
                UIReward.Show(GiftType.GiftRide, false);
                break;
            case -1:
                USingletonMono<UPanelManager>.Instance.ShowTips("今日已到达领取上限");
                break;

        }
    }

    IEnumerator RefeshBuilderLackObj()
    {
        yield return new WaitForEndOfFrame();
        List<UDatabuildConfig> builderDataLst = DataManagerBuild.getDataByCondition(_builderData =>
        {
            // Keeps every third building config from the start id whose map level is above the
            // current game level id.
            if ((_builderData.id - DataManagerBuild.getIDStart()) % 3 == 0 && _builderData.maplevel > LevelModelInterface.GetGameLevelId())
                return true;
            else
                return false;
        });
        if (builderDataLst.Count > 0)
        {
            // Takes the last matching config and uses getBuildCurrent's result for it, falling
            // back to the config itself when that result is null.
            UDatabuildConfig current = null == DataManagerBuild.getBuildCurrent(builderDataLst[builderDataLst.Count - 1]) ? builderDataLst[builderDataLst.Count - 1] : DataManagerBuild.getBuildCurrent(builderDataLst[builderDataLst.Count - 1]);
            for (int i = 0; i < builderItemLst.Count; i++)
            {
                // Items with no building data are skipped and keep their current lack state.
                if (null == builderItemLst[i].builderData)
                {
                    DortanorLog.Log("i" + i + "isnull" );
                    continue;
                }
                if (null == current)
                {
                    DortanorLog.Log("data" + i + "isnull");
                }
                // Only the item whose data id matches the chosen config is marked as lacking. All
                // other items with data are cleared. If no config matched, no item is changed.
                if (current.id == builderItemLst[i].builderData.id)
                {
                    builderItemLst[i].SetLackObj(true);
                }
                else
                {
                    builderItemLst[i].SetLackObj(false);
                }
            }
        }
    }
}
