/*
 * Drives a weapon browsing screen: it steps through the weapon list by index, fills the name,
 * quality, description and skill texts, and switches between a normal view and an upgrade view by
 * playing two DOTween animations in opposite directions. Show and the next/previous handlers go
 * through RefreshPage, which loads the current weapon's attribute, item and skill records into
 * fields that every later refresh and click handler reads, so RefreshWeaponInfo must run before
 * any of them. In the upgrade view each skill slider targets the current bonus as a fraction of
 * the max-level bonus, and Update eases sliders toward those targets while Is_Upgradeing is set.
 * Buy, upgrade and one-key upgrade clicks pass the weapon attribute to GameHelper.dealPay with a
 * reason.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WeaponPanel : MonoBehaviour
{
    public const string c_name = "WeaponPanel";

    /// <summary>
    /// Set in Awake and read through instance, so the static Show only works once this component
    /// has woken.
    /// </summary>
    static WeaponPanel _instance;

    /// <summary>
    /// Index into WeaponManager's weapon list; the next/previous handlers wrap it so it stays
    /// within the list's count.
    /// </summary>
    private int cur_WeaponIndex = 0;
    /// <summary>
    /// True shows the normal view and false the upgrade view; it is set false only by the buy click
    /// on an owned weapon below max level, and reset to true by OnClose or when an unowned weapon
    /// is shown.
    /// </summary>
    private bool Is_NormalPanel = true;
    /// <summary>
    /// While true, Update eases the skill sliders toward their targets; Update clears it once every
    /// slider has reached its target.
    /// </summary>
    private bool Is_Upgradeing = false;

    public Image imgWeaponQuality;
    public Text textWeaponName;
    public Text textWeaponDesc;

    //BuyPanel
    public PriceBtnUtil m_BuyPrice;
    public GameObject objBuyBtn;
    public Text textBuyBtn;

    //UpgradePanel
    public PriceBtnUtil m_UpgradePrice;
    public GameObject objUpgradeBtn;
    public Text textUpgradeBtn;
    public PriceBtnUtil m_OneKeyUpgradePrice;
    public GameObject objOneKeyUpgrade;

    public GameObject objNormolContent;
    public GameObject objUpgradeContent;

    public DOTweenAnimation NormolContentAnim;
    public DOTweenAnimation UpgradeContentAnim;

    public Text textCoin;
    public Text textDiamond;

    public Image[] imgSkillIconNormalContent;
    public Text[] textSkillNameNormalContent;
    public Text[] textSkillDesNormalContent;

    public Image[] imgSkillIconUpgradeContent;
    public Text[] textSkillDesUpgradeContent;

    public Slider[] sliderSkillLevel;

    private WeaponAttribute cur_WeaponAttr;
    private WeaponSkillAttribute[] cur_WeaponSkillAttr;
    private Item cur_WeaponItem;

    private float[] skillStartPercent = new float[4];
    /// <summary>
    /// One target per skill, each the current bonus over the max-level bonus, rebuilt by
    /// RefreshUpgradePanel.
    /// </summary>
    private float[] skillSliderTargetValue;
    /// <summary>
    /// Per-skill highlight, indexed in step with SliderFillArea, whose width RefreshSlider sets
    /// from the next level's bonus.
    /// </summary>
    public GameObject[] obj_Twintle;
    public Image xiaoshipin;
    public GameObject[] SliderFillArea;

    public static WeaponPanel instance { get { return _instance; } }

    public Image img_fightIcon;
    public Text t_fightText;
    public string fightSprite;
    public string notFightSprite;

    public PreviewHelper cs_previewHelper;

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        // Points the image's material at the render texture held by DataController; OnDestroy
        // clears it again.
        xiaoshipin.material.mainTexture = DataController.instance.m_render;
    }

    void OnDestroy()
    {
        xiaoshipin.material.mainTexture = null;
    }

    void Update()
    {
        if (Is_Upgradeing && skillSliderTargetValue != null && skillSliderTargetValue.Length != 0)
        {
            // Each frame moves a slider 2% of its remaining distance, which depends on frame rate.
            // Example: value 0.2 toward 0.6 becomes 0.208. Once the gap falls to 0.01 or less it
            // snaps, and a value already above its target snaps at once.
            for (int i = 0; i < cur_WeaponAttr.skillIds.Length; i++)
            {
                sliderSkillLevel[i].value = Mathf.Lerp(sliderSkillLevel[i].value, skillSliderTargetValue[i], 0.02f);

                if (skillSliderTargetValue[i] - sliderSkillLevel[i].value <= 0.01)
                {
                    sliderSkillLevel[i].value = skillSliderTargetValue[i];
                }
            }

            // Recomputed from scratch: the flag stays set only if some slider still differs from
            // its target, and texts and highlights refresh once all have settled.
            Is_Upgradeing = false;

            for (int i = 0; i < cur_WeaponAttr.skillIds.Length; i++)
            {
                if (!Is_Upgradeing && sliderSkillLevel[i].value != skillSliderTargetValue[i])
                {
                    Is_Upgradeing = true;
                }
            }

            if (!Is_Upgradeing)
            {
                RefreshSlider();
            }
        }
    }

    OpenUIFrom _openUIFrom = OpenUIFrom.None;

    /// <summary>
    /// Passing None keeps the stored origin, so a default call does not lose the panel OnClose
    /// should reopen.
    /// </summary>
    public static void Show(OpenUIFrom openUIFrom = OpenUIFrom.None)
    {
        if (openUIFrom != OpenUIFrom.None)
            instance._openUIFrom = openUIFrom;

        instance.RefreshPage();
        instance.RefreshWeaponModel();
    }

    private void RefreshPage()
    {
        RefreshCurrency();
        RefreshWeaponInfo();
        ShowPreviewWindow();
    }

    private void ShowPreviewWindow()
    {
    }

    private void RefreshCurrency()
    {
    }

    private void RefreshWeaponInfo()
    {
        // These three fields are the shared state that the panel refreshes and click handlers
        // read.
        cur_WeaponAttr = WeaponManager.instance.GetWeaponAttribute(cur_WeaponIndex);
        cur_WeaponItem = cur_WeaponAttr.Iitem;
        cur_WeaponSkillAttr = new WeaponSkillAttribute[cur_WeaponAttr.skillIds.Length];

        for (int i = 0; i < cur_WeaponAttr.skillIds.Length; i++)
        {
            cur_WeaponSkillAttr[i] = WeaponManager.instance.GetWeaponSkillAttr(cur_WeaponAttr.skillIds[i]);
        }

        ImageUtil.SetSprite(imgWeaponQuality, cur_WeaponAttr.gradeSpriteName);
        textWeaponName.text = cur_WeaponAttr.Name;
        textWeaponDesc.text = cur_WeaponAttr.weaponDes;

        // An owned weapon shows an upgrade or max-level label on the buy button; an unowned one
        // gets the purchase text and is forced back to the normal view.
        if (cur_WeaponItem.Count > 0)
        {
            m_BuyPrice.hideAll();

            if (cur_WeaponItem.Level < cur_WeaponAttr.maxLevel)
            {
                textBuyBtn.text = ULanguageManager.GetString("升 级");
            }
            else
            {
                textBuyBtn.text = ULanguageManager.GetString("已满级");
            }
        }
        else
        {
            if (!Is_NormalPanel)
            {
                Is_NormalPanel = true;
            }

            textBuyBtn.text = DataController.instance.GetBuyButtonText();
        }

        RefreshNormalAndUpgradePosition();

        // The fight icon and label reflect whether this weapon is the one currently equipped.
        if (WeaponManager.instance.CurWeaponID == cur_WeaponItem.itemId)
        {
            ImageUtil.SetSprite(img_fightIcon, fightSprite);
            t_fightText.text = ULanguageManager.GetString("已使用");
        }
        else
        {
            ImageUtil.SetSprite(img_fightIcon, notFightSprite);
            t_fightText.text = ULanguageManager.GetString("使用");
        }
    }

    private void RefreshNormalAndUpgradePosition()
    {
        // The two animations always play in opposite directions, so only one view is shown at a
        // time.
        if (Is_NormalPanel)
        {
            NormolContentAnim.DOPlayForward();
            UpgradeContentAnim.DOPlayBackwards();

            RefreshNormalPanel();
        }
        else
        {
            NormolContentAnim.DOPlayBackwards();
            UpgradeContentAnim.DOPlayForward();

            RefreshUpgradePanel();
        }
    }

    private void RefreshWeaponModel()
    {
        DemoSceneManager.instance.ShowModel(cur_WeaponItem.itemId);
    }

    private void RefreshNormalPanel()
    {
        objBuyBtn.SetActive(true);
        objUpgradeBtn.SetActive(false);

        for (int i = 0; i < cur_WeaponAttr.skillIds.Length; i++)
        {
            ImageUtil.SetSprite(imgSkillIconNormalContent[i], cur_WeaponSkillAttr[i].skillSpriteName);

            // skillAdditions is indexed by level minus one, so an owned weapon below max shows the
            // next level's bonus. Example: Level 3 with maxLevel 5 reads index 3, the level-4
            // entry; otherwise the current level's entry is read, so Level must be at least 1.
            if (cur_WeaponItem.Count > 0 && cur_WeaponItem.Level != cur_WeaponAttr.maxLevel)
            {
                textSkillDesNormalContent[i].text = cur_WeaponSkillAttr[i].skillDes + cur_WeaponSkillAttr[i].skillAdditions[cur_WeaponItem.Level] + "%";
            }
            else
            {
                textSkillDesNormalContent[i].text = cur_WeaponSkillAttr[i].skillDes + cur_WeaponSkillAttr[i].skillAdditions[cur_WeaponItem.Level - 1] + "%";
            }

            textSkillNameNormalContent[i].text = cur_WeaponSkillAttr[i].skillName;
        }
    }

    private void RefreshUpgradePanel()
    {
        objBuyBtn.SetActive(false);
        objUpgradeBtn.SetActive(true);

        // The one-key upgrade button only appears below max level.
        if (cur_WeaponItem.Level < cur_WeaponAttr.maxLevel)
        {
            objOneKeyUpgrade.SetActive(true);
            textUpgradeBtn.text = ULanguageManager.GetString("升 级");

            int payconfigId = cur_WeaponAttr.getUpgradePayConfigID(cur_WeaponItem.Level);

            int quickUpgradePayConfigId = cur_WeaponAttr.getPayConfigIDQuickUpgrade();
        }
        else
        {
            objOneKeyUpgrade.SetActive(false);
            textUpgradeBtn.text = ULanguageManager.GetString("已满级");
            m_UpgradePrice.hideAll();
        }

        skillSliderTargetValue = new float[cur_WeaponAttr.skillIds.Length];

        for (int i = 0; i < cur_WeaponAttr.skillIds.Length; i++)
        {
            ImageUtil.SetSprite(imgSkillIconUpgradeContent[i], cur_WeaponSkillAttr[i].skillSpriteName);

            // Example: a current bonus of 5 and a max-level bonus of 20 give a target of 0.25.
            skillSliderTargetValue[i] = (float)cur_WeaponSkillAttr[i].skillAdditions[cur_WeaponItem.Level - 1] / (float)cur_WeaponSkillAttr[i].skillAdditions[cur_WeaponAttr.maxLevel - 1];
        }

        // With no easing in progress, sliders jump straight to their targets and texts refresh
        // right away.
        if (!Is_Upgradeing)
        {
            RefreshSliderNow();
        }
    }

    public void OnClickFight()
    {
        // Only owned weapons toggle: clicking the equipped weapon sets CurWeaponID to -1,
        // otherwise this weapon becomes the equipped one.
        if (cur_WeaponItem.Count > 0)
        {
            if (WeaponManager.instance.CurWeaponID == cur_WeaponItem.itemId)
            {
                WeaponManager.instance.CurWeaponID = -1;
                ImageUtil.SetSprite(img_fightIcon, notFightSprite);
            }
            else
            {
                WeaponManager.instance.CurWeaponID = cur_WeaponItem.itemId;
                ImageUtil.SetSprite(img_fightIcon, fightSprite);
            }
        }
        else
        {

        }
    }

    public void OnClickOpenShop()
    {
    }

    /// <summary>
    /// Sets every slider to its target with no easing, then refreshes texts and highlights.
    /// </summary>
    private void RefreshSliderNow()
    {
        for (int i = 0; i < cur_WeaponAttr.skillIds.Length; i++)
        {
            sliderSkillLevel[i].value = skillSliderTargetValue[i];
        }

        RefreshSlider();
    }

    private void RefreshSlider()
    {
        // The description texts follow the same level rule as RefreshNormalPanel.
        for (int i = 0; i < cur_WeaponAttr.skillIds.Length; i++)
        {
            if (cur_WeaponItem.Count > 0 && cur_WeaponItem.Level != cur_WeaponAttr.maxLevel)
            {
                textSkillDesUpgradeContent[i].text = cur_WeaponSkillAttr[i].skillDes + cur_WeaponSkillAttr[i].skillAdditions[cur_WeaponItem.Level] + "%";
            }
            else
            {
                textSkillDesUpgradeContent[i].text = cur_WeaponSkillAttr[i].skillDes + cur_WeaponSkillAttr[i].skillAdditions[cur_WeaponItem.Level - 1] + "%";
            }
        }

        // At max level there is no next level, so every highlight stays hidden.
        if (cur_WeaponItem.Level != cur_WeaponAttr.maxLevel)
        {
            for (int i = 0; i < obj_Twintle.Length; i++)
            {
                // Each highlight is hidden first and shown again only if it passes the checks
                // below.
                if (obj_Twintle[i].activeSelf)
                    obj_Twintle[i].SetActive(false);

                // Highlights past the weapon's skills, and skills whose bonus does not change at
                // the next level, get no next-level highlight.
                if (i >= cur_WeaponSkillAttr.Length || cur_WeaponSkillAttr[i].skillAdditions[cur_WeaponItem.Level - 1] == cur_WeaponSkillAttr[i].skillAdditions[cur_WeaponItem.Level])
                    continue;

                int preciserAdditioN = cur_WeaponSkillAttr[i].skillAdditions[cur_WeaponAttr.maxLevel - 1];
                int curPreciserAdditioN = cur_WeaponSkillAttr[i].skillAdditions[cur_WeaponItem.Level];

                obj_Twintle[i].SetActive(true);

                // Highlight width is the next-level bonus over the max bonus, times the fill area
                // width. Example: 8/20 of 300 px gives 120 px. Height is kept as it is.
                obj_Twintle[i].GetComponent<RectTransform>().sizeDelta = new Vector2((float)curPreciserAdditioN / preciserAdditioN * (SliderFillArea[i].GetComponent<RectTransform>().rect.width), obj_Twintle[i].GetComponent<RectTransform>().rect.height);
            }
        }
        else
        {
            for (int i = 0; i < obj_Twintle.Length; i++)
            {
                if (obj_Twintle[i].activeSelf)
                    obj_Twintle[i].SetActive(false);
            }
        }
    }

    public void OnClickNextWeapon()
    {
        // Wraps forward: with 4 weapons, index 3 becomes 0.
        cur_WeaponIndex = (cur_WeaponIndex + 1) % WeaponManager.instance.GetWeaponAttributeCount();
        RefreshPage();

        // Snaps sliders to the new weapon's targets even while easing, so they do not ease from
        // the previous weapon's values.
        if (!Is_NormalPanel)
        {
            RefreshSliderNow();
        }

        RefreshWeaponModel();
    }

    public void OnClickPreviousWeapon()
    {
        // Adding the count keeps the left operand non-negative, because C# % keeps the sign. With
        // 4 weapons, index 0 gives (0 - 1 + 4) % 4 = 3.
        cur_WeaponIndex = (cur_WeaponIndex - 1 + WeaponManager.instance.GetWeaponAttributeCount()) % WeaponManager.instance.GetWeaponAttributeCount();
        RefreshPage();

        if (!Is_NormalPanel)
        {
            RefreshSliderNow();
        }

        RefreshWeaponModel();
    }

    public void OnClose()
    {
        // In the upgrade view, closing returns to the normal view; in the normal view it hides the
        // model (-1), clears the origin and reopens the panel the screen came from.
        if (Is_NormalPanel)
        {
            DemoSceneManager.instance.ShowModel(-1);

            if (_openUIFrom == OpenUIFrom.ChooseUIPanel)
            {
                _openUIFrom = OpenUIFrom.None;
                ChooseUI.Show();
            }
            else if(_openUIFrom == OpenUIFrom.PrepareUIPanel)
            {
                _openUIFrom = OpenUIFrom.None;
                PrepareUI.Show(RoleManager.instance.curRoleID);
            }
        }
        else
        {
            Is_NormalPanel = true;
            RefreshWeaponInfo();
        }
    }

    public void OnClickBuyBtn()
    {
        // Owned and below max switches to the upgrade view, owned at max does nothing, and unowned
        // starts an unlock payment.
        if (cur_WeaponItem.Count > 0)
        {
            if (cur_WeaponItem.Level < cur_WeaponAttr.maxLevel)
            {
                Is_NormalPanel = false;
                RefreshNormalAndUpgradePosition();
            }
        }
        else
        {
            GameHelper.dealPay(cur_WeaponAttr, PayConfig.DealReason.UNLOCK);
        }
    }

    public void OnClickUpgrade()
    {
        // Only below max level is an upgrade payment started.
        if (cur_WeaponItem.Level < cur_WeaponAttr.maxLevel)
        {
            GameHelper.dealPay(cur_WeaponAttr, PayConfig.DealReason.UPGRADE);
        }
        else
        {

        }
    }

    public void OnClickOneKeyUpgrade()
    {
        // Starts the quick-upgrade payment, again only below max level.
        if (cur_WeaponItem.Level < cur_WeaponAttr.maxLevel)
        {
            GameHelper.dealPay(cur_WeaponAttr, PayConfig.DealReason.QuickUPGRADE);
        }
    }

    public void OnClickSkill(int index)
    {
        // index must be a valid position in skillIds; the skill id, the item, 200 and the panel
        // origin go to PreviewPanel as they are.
        int skillId = cur_WeaponAttr.skillIds[index];

        PreviewPanel.Show(cur_WeaponItem, skillId, 200, PanelGoToPreview.WeaponPanel);
    }
}
