/*
 * Shows five pet-breeding entries, the player's diamond and gold counts, and models with award
 * icons for pets already owned. Each enable rebuilds the panel in a fixed order: currency texts,
 * the five pet configs, model slot assignment, item setup, then button states. A DataManager
 * listener keeps the currency texts current while the panel is enabled. Model helpers and award
 * images are paired by list index. petModelDic and awardImgDic map pet ids to them across
 * refreshes, so an evolved pet reuses the slot of its earlier stage.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;
using UnityEngine.UI;
using UTools;

public class PetFarmUI : UPanelBase<PetFarmUI>
{

    /// <summary>
    /// Panel name that Show passes to UPanelManager.OpenPanel.
    /// </summary>
    public static string c_name = "PetFarmUI";

    [HideInInspector]
    public List<UDataPetConfig> petDatalst;

    public Text coinCountText;
    public Text dimonCountText;

    public List<UIModelHelper> petMdoelHelperLst;

    /// <summary>
    /// Keyed by pet config id; entries outlive each refresh and are removed only when a later
    /// evolution takes over their slot.
    /// </summary>
    Dictionary<int, UIModelHelper> petModelDic = new Dictionary<int, UIModelHelper>();
    /// <summary>
    /// Kept in step with petModelDic: entries are added and removed together under the same pet id.
    /// </summary>
    Dictionary<int, Image> awardImgDic = new Dictionary<int, Image>();


    List<PetFarmItem> petFarmItemLst;
    public GameObject petFarmItemObj;
    public Transform petFarmItemParent;

    public List<Image> awardImgLst;


    /// <summary>
    /// 未购买宠物药剂lst
    /// </summary>
    public List<PetFarmItem> notBuyPetLst = new List<PetFarmItem>();
    /// <summary>
    /// 已购买宠物药剂lst
    /// </summary>
    public List<PetFarmItem> buyPetLst = new List<PetFarmItem>();

    /// <summary>
    /// Owned subset of petDatalst, rebuilt by RefeshPetDataLst; RefeshPetModel reads it, so the
    /// data refresh must run first.
    /// </summary>
    List<UDataPetConfig> alardyBuyPetLst;

    public static void Show()
    {

        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);

    }
    public override void _Awake()
    {
        base._Awake();

        Init();
    }

    public override void _OnEnable()
    {
        base._OnEnable();

        Refesh();

        // Added on enable and removed on disable, so the listener is registered only while the
        // panel is active.
        DataManager.addListener(listener);
    }

    public override void _OnDisable()
    {
        base._OnDisable();

        DataManager.removeListener(listener);
    }

    /// <summary>
    /// The id argument is ignored; any data change rewrites both currency texts.
    /// </summary>
    void listener(int id)
    {

        RefeshStoreItem();
    }

    void RefeshStoreItem()
    {
        dimonCountText.text = DataManager.getCount((int)EnumRechargeType.diamond) + "";
        coinCountText.text = DataManager.getCount((int)EnumRechargeType.gold) + "";
    }
    void RefeshPetFarmBtnState()
    {
        // Integer Random.Range excludes the max, so exactly one item in a non-empty list gets
        // true; on an empty list it returns 0 and the loop does nothing.
        int randomBoughtIndex = UnityEngine.Random.Range(0, buyPetLst.Count);
        int randomNotBoughtIndex = UnityEngine.Random.Range(0, notBuyPetLst.Count);
        for (int i = 0; i < buyPetLst.Count; i++)
        {
            if (i == randomBoughtIndex)
			{
                buyPetLst[i].RefeshUpGradeBtnState(true);
			}
			else
			{
                buyPetLst[i].RefeshUpGradeBtnState(false);
            }
			
        }

        for (int i = 0; i < notBuyPetLst.Count; i++)
        {
            if (i == randomNotBoughtIndex)
			{
                notBuyPetLst[i].RefeshBuyBtnState(true);
            }
			else
			{
                notBuyPetLst[i].RefeshBuyBtnState(false);
            }
        }
    }

    public void Init()
	{
        InitPetFarmItem();
        HidePetAward();
    }
	#region 宠物培育页面
	void InitPetFarmItem()
    {
        petFarmItemLst = new List<PetFarmItem>();
        // Five items, matching the five configs RefeshPetDataLst builds; RefeshPetFarmItem indexes
        // this list by petDatalst position.
        for (int i = 0; i < 5; i++)
        {
            GameObject item = Instantiate(petFarmItemObj);
            petFarmItemLst.Add(item.GetComponent<PetFarmItem>());
            // Passing false keeps the prefab's local layout under the parent.
            item.transform.SetParent(petFarmItemParent, false);
        }
        

    }

    void RefeshPetFarmItem()
    {
        for (int i = 0; i < petDatalst.Count; i++)
        {
            petFarmItemLst[i].Init(petDatalst[i]);
        }
    }

    public void HidePetAward()
    {
        for (int i = 0; i < awardImgLst.Count; i++)
        {
            awardImgLst[i].gameObject.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// RefeshPetDataLst must precede RefeshPetModel and RefeshPetFarmItem, which read the lists it
    /// rebuilds.
    /// </summary>
    public void Refesh()
    {
        RefeshStoreItem();
        RefeshPetDataLst();
        RefeshPetModel();
        RefeshPetFarmItem();
        RefeshPetFarmBtnState();
    }

    void RefeshPetModel()
    {
        // Pets already in petModelDic are skipped, so repeated refreshes keep existing slots.
        for (int i = 0; i < alardyBuyPetLst.Count; i++)
        {
            if (!petModelDic.ContainsKey(alardyBuyPetLst[i].id))
            {
                UIModelHelper ui = null;
                // An evolved pet takes over the model slot of the earlier stage it replaces.
                for (int evolution = 1; evolution < alardyBuyPetLst[i].evolution; evolution++)
                {
                    // For a pet at evolution 3, stages 1 and 2 are checked; if both held slots,
                    // stage 2's slot wins and both entries are removed.
                    UDataPetConfig earlierStage = DataManagerPetConfig.getPetByEvolution(alardyBuyPetLst[i], evolution);
                    if (petModelDic.ContainsKey(earlierStage.id))
                    {
                        ui = petModelDic[earlierStage.id];
                        petModelDic.Remove(earlierStage.id);
                        awardImgDic.Remove(earlierStage.id);
                    }
                }
                // With no earlier stage holding a slot, take a free helper; if every helper is
                // occupied, ui stays null and the pet gets no entry in either dictionary.
                if (ui == null)
                    ui = GetFreeUiModle();
                if (ui != null)
                {
                    ui.Init(alardyBuyPetLst[i].id, "pet");
                    petModelDic.Add(alardyBuyPetLst[i].id, ui);

                    // The award image is chosen by the position of this pet's model slot, so an
                    // evolved pet keeps the image of the stage before it.
                    awardImgDic.Add(alardyBuyPetLst[i].id, awardImgLst[petMdoelHelperLst.IndexOf(ui)]);
                }

            }
        }

    }

    /// <summary>
    /// Returns the first helper in list order whose getModel() is null, or null when none is free.
    /// </summary>
    UIModelHelper GetFreeUiModle()
    {
        for (int i = 0; i < petMdoelHelperLst.Count; i++)
        {
            if (petMdoelHelperLst[i].getModel() == null)
            {
                return petMdoelHelperLst[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 按开放顺序获取PetDataList
    /// </summary>
    void RefeshPetDataLst()
    {
        petDatalst = new List<UDataPetConfig>();
        for (int i = 0; i < 5; i++)
        {
            // IDs step by three from getIDStart(); a start of 100 gives 100, 103, 106, 109 and
            // 112, each passed through getPetCurrent before being stored.
            UDataPetConfig petData = DataManagerPetConfig.getPetCurrent(DataManagerPetConfig.getDataByID(DataManagerPetConfig.getIDStart() + i * 3));
            petDatalst.Add(petData);
        }

        alardyBuyPetLst = new List<UDataPetConfig>();
        for (int i = 0; i < petDatalst.Count; i++)
        {
            if (DataManager.isGet(petDatalst[i]))
            {
                alardyBuyPetLst.Add(petDatalst[i]);
            }
        }

    }

    public void OnClickStoreBtn()
    {
        ShopUI.Show();
    }

    public void ShowPetAward(int petId, UDataPetFarmConfig petFarmItem)
    {
        // petId must already have an entry from RefeshPetModel; the check only covers an entry
        // holding a null image.
        if (awardImgDic[petId] != null)
        {
            awardImgDic[petId].gameObject.SetActive(true);
            // The icon comes from the item config named by the farm config's resources field.
            ImageUtil.SetSprite(awardImgDic[petId], DataManagerItem.getDataByID(petFarmItem.resources).icon);
        }
    }

    public void GetAward(int petId, int awardId, int awardCount)
    {
        awardImgDic[petId].gameObject.SetActive(false);
        DataManager.addCount(DataManagerItem.getDataByID(awardId), awardCount);

    }
    public void OnClose()
    {
        //显示首页模型
        UPanelBase<ModelShow>.Instance.ShowPanel(ModelShow.c_name);

        PetUI.Show(false);

        HidePanelSelf();
    }
}
