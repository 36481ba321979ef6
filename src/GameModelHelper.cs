/*
 * Loads and hands out game model prefabs for one item category, the category and base item ID
 * being m_itemIDStart. Each helper registers itself in a static registry on Awake. About 0.05 s
 * after Start it loads prefabs into m_dicModel, either from Resources and the asset-bundle cache
 * or by downloading bundles, depending on m_loadType. Item IDs become slot numbers by subtracting
 * the category start, and for pet and weapon categories three consecutive IDs share one model key.
 * loadModle turns a stored or freshly loaded prefab into a scene instance, optionally wrapped in
 * m_prefab. initPoor and DestroyObject pass instances back to the GameHelper pool, and every
 * successful Download notifies the shared static listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static USDKUtils;
using UnityEngine;

public class GameModelHelper : MonoBehaviour
{
    /// <summary>
    /// Config name that OnCfg compares against; only a notification carrying exactly this name
    /// clears and reloads m_dictModelName.
    /// </summary>
    private const string c_pathName = "ModelAttr";
    public string prefabPathName;
    public string modelPath;
    public string defaultModelPath;
    public string assetBundleFileName;
    /// <summary>
    /// Serves both as this helper's key in m_dicHelper and as the base item ID; a slot number is
    /// itemID minus this value, so the start ID itself is slot 0.
    /// </summary>
    public ItemIDCustom m_itemIDStart;
    /// <summary>
    /// Holds only the most recent bundle request; ProgressWWW reads it and CancelDownLoadAsset
    /// disposes it, so a new request replaces the one being tracked.
    /// </summary>
    private WWW m_assetFromWWW;
    /// <summary>
    /// Stays 0 until invoke_start calls initCount, so every slot loop bounded by getCount does
    /// nothing before then.
    /// </summary>
    private int m_count = 0;
    /// <summary>
    /// Static registry shared by all helpers, one entry per category;
    /// getGameModelHelperByItemIDStart and loadModelGift read it.
    /// </summary>
    private static Dictionary<ItemIDCustom, GameModelHelper> m_dicHelper = new Dictionary<ItemIDCustom, GameModelHelper>();
    /// <summary>
    /// Keys are item IDs, with pet and weapon keys stepped by 3 from the start; values may be null
    /// when a load failed, which HasModel treats as not loaded.
    /// </summary>
    protected Dictionary<int, GameObject> m_dicModel = new Dictionary<int, GameObject>();
    /// <summary>
    /// Written only by initModelLocal, keyed start plus slot with no grouping by three.
    /// </summary>
    private Dictionary<int, GameObject> m_dicModelDefault = new Dictionary<int, GameObject>();
    /// <summary>
    /// Static, so every helper shares the same config table keyed by ModelConfig.ItemID.
    /// </summary>
    private static Dictionary<int, ModelConfig> m_dictModelName = new Dictionary<int, ModelConfig>();
    protected GameObject m_prefab;
    public GameObject m_giftprefab;
    public string m_stringSpine;
    /// <summary>
    /// Static multicast delegate, so a listener hears successful downloads from every helper, not
    /// only from one category.
    /// </summary>
    private static CallBack_Void_I s_callback;
    public string m_giftFileName;
    /// <summary>
    /// Counts the downloads DownloadAllAsset1 has finished in its current run, whether or not they
    /// succeeded.
    /// </summary>
    private int m_loadCount;
    private static GameModelHelper instance;
    public TypeLoad m_loadType;

    /// <summary>
    /// 获取预设体资源路径和名
    /// </summary>
    /// <returns></returns>
    public string getPrefabPath()
    {
        return prefabPathName;
    }

    /// <summary>
    /// 获取单个模型资源路径和名
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public string getModelPath(int itemID)
    {
        // Role1 and Wing format "Player_" plus the 1-based slot, so with start S, itemID S+2 gives
        // "Player_3". Pet and Mount pass the bare 1-based slot, and Weapon and every other
        // category fall through to the equipment data lookup below.
        switch (m_itemIDStart)
        {
            case ItemIDCustom.Role1:
                return string.Format(modelPath, "Player_" + ((itemID + 1) - (int)m_itemIDStart));
            case ItemIDCustom.Wing:
                return string.Format(modelPath, "Player_" + ((itemID + 1) - (int)m_itemIDStart));
            case ItemIDCustom.Pet:
                return string.Format(modelPath, (itemID + 1) - (int)m_itemIDStart);
            case ItemIDCustom.Mount:
                return string.Format(modelPath, (itemID + 1) - (int)m_itemIDStart);
            case ItemIDCustom.Weapon:
                break;
            default:
                break;
        }
        // The slot is multiplied by 3 before the data lookup, so itemID S+1 reads the Model of
        // record S+3 and S+2 reads record S+6.
        return string.Format(modelPath, DataManagerEquip.getDataByID(getItemIDStart() + ((itemID - getItemIDStart()) * 3)).Model);
    }

    public string getDefaultModelPath(int itemID)
    {
        // Uses the same 1-based slot as getModelPath, so itemID equal to the start gives 1;
        // string.Format throws if defaultModelPath is null.
        return string.Format(defaultModelPath, (itemID + 1) - (int)m_itemIDStart);
    }

    public int getVersionByItemID(int itemID)
    {
        return -1;
    }

    public void addVersionByItemID(int itemID)
    {
    }

    public int getCount()
    {
        return this.m_count;
    }

    public string getAssetBundleFileName(int itemID)
    {
        // Fills the bundle name pattern with the 1-based slot, so start+4 formats 5.
        return string.Format(assetBundleFileName, (itemID + 1) - (int)m_itemIDStart);
    }

    /// <summary>
    /// 获取模型名
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public string getModelFrontName(int itemID)
    {
        // Takes the text after the last '/', which is the asset name looked up inside a bundle; a
        // path with no '/' is returned whole.
        string path = getModelPath(itemID);
        string[] strs = path.Split('/');
        return strs[strs.Length - 1];
    }

    public int getItemIDStart()
    {
        return (int)m_itemIDStart;
    }

    public float ProgressWWW
    {
        get
        {
            // A request that reported an error reads as 0 rather than its partial progress, the
            // same as no request at all.
            if ((m_assetFromWWW == null) || !string.IsNullOrEmpty(m_assetFromWWW.error))
            {
                return 0.0f;
            }
            return m_assetFromWWW.progress;
        }
    }

    public static void addListener(CallBack_Void_I callback)
    {
        // Adding the same delegate twice makes it run twice per download, and each removeListener
        // call takes out one copy.
        s_callback += callback;
    }

    public static void removeListener(CallBack_Void_I callback)
    {
        s_callback -= callback;
    }

    /// <summary>
    /// 初始化数据 不能放在awake里
    /// </summary>
    private void initCount()
    {
        // Sets the slot count used by every load and check loop: 5 for Pet and Mount, 6 for every
        // other category.
        switch (m_itemIDStart)
        {
            case ItemIDCustom.Role1:
                m_count = 6;
                break;
            case ItemIDCustom.Wing:
                m_count = 6;
                break;
            case ItemIDCustom.Pet:
                m_count = 5;
                break;
            case ItemIDCustom.Weapon:
                m_count = 6;
                break;
            case ItemIDCustom.Mount:
                m_count = 5;
                break;
            default:
                m_count = 6;
                break;
        }
    }


    public void Start()
    {
        // Invoke looks the method up by this string, so the name must keep matching invoke_start.
        Invoke("invoke_start", 0.05f);
    }

    private void invoke_start()
    {
        // Order matters: m_count must be set before either load path, because both loop up to
        // getCount. Any m_loadType other than the two cases loads nothing here.
        LoadConfig();
        initCount();

        switch (m_loadType)
        {
            case TypeLoad.Intelligent:
                InitModels();
                break;
            case TypeLoad.Manually:
                // Manual mode passes isClear true, so once every download finishes m_dicModel is
                // emptied again, and the downloads serve only to fill the bundle cache.
                DownloadAllAssetWithClear(true);
                break;
        }
    }

    public string getGiftFileName()
    {
        return m_giftFileName;
    }

    public static Dictionary<ItemIDCustom, GameModelHelper> getDictionary()
    {
        return m_dicHelper;
    }

    /// <summary>
    /// 判断资源是否已加载
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public bool HasModel(int itemID)
    {
        // Pet and weapon IDs are rounded down to the first ID of their group of three, e.g. start
        // S and S+5 become S+3, matching how initModelLocal keys those models; Mount is not
        // grouped.
        switch (m_itemIDStart)
        {
            case ItemIDCustom.Pet:
                itemID = (int)m_itemIDStart + ((itemID - (int)m_itemIDStart) / 3) * 3;
                break;
            case ItemIDCustom.Weapon:
                itemID = (int)m_itemIDStart + ((itemID - (int)m_itemIDStart) / 3) * 3;
                break;
            default:
                break;
        }
        // Needs both the key and a non-null value; Unity's null comparison also counts a destroyed
        // object as null.
        return m_dicModel.ContainsKey(itemID) && (m_dicModel[itemID] != null);
    }

    /// <summary>
    /// 加载本地资源
    /// </summary>
    private void initModelLocal()
    {
            // Each slot is wrapped separately, so an exception in one slot is logged and the loop
            // goes on with the next slot.
            for (int i = 0; i < getCount(); ++i)
            {
                try
                {
                    // Passes start plus slot, so getModelPath works out slot i again from that ID.
                    GameObject temp = Resources.Load<GameObject>(getModelPath(i + (int)m_itemIDStart));
                    switch (m_itemIDStart)
                    {
                        case ItemIDCustom.Pet:
                            // Pet and weapon keys step by 3 (S, S+3, S+6, ...) so that HasModel's
                            // rounding finds them; Dictionary.Add throws on an existing key, which
                            // the catch logs.
                            m_dicModel.Add(getItemIDStart() + i * 3, temp);
                            break;
                        case ItemIDCustom.Weapon:
                            m_dicModel.Add(getItemIDStart() + i * 3, temp);
                            break;
                        default:
                            m_dicModel.Add(getItemIDStart() + i, temp);
                            break;
                    }

                    // The default model is loaded and stored only when the formatted default path
                    // is not empty.
                    if (!string.IsNullOrEmpty(getDefaultModelPath(i + getItemIDStart())))
                    {
                        GameObject defaultModel = Resources.Load<GameObject>(getDefaultModelPath(i + getItemIDStart()));
                        m_dicModelDefault.Add(getItemIDStart() + i, defaultModel);
                    }
                }
                catch (Exception)
                {
                    HowinLog.Error("加载 Verson " + m_itemIDStart + " model " + getModelPath(i + (int)m_itemIDStart));
                }
            }
    }
    /// <summary>
    /// Builds the path from the ID as given, with no grouping, and returns null after logging if
    /// building or loading throws.
    /// </summary>
    private GameObject GetModelById(int itemid)
    {
        try
        {
            return Resources.Load<GameObject>(getModelPath(itemid));
        }
        catch (Exception)
        {
            HowinLog.Error("加载 Verson " + m_itemIDStart + " model " + getModelPath(itemid));
            return null;
        }
    }

    /// <summary>
    /// 加载本地缓存或加载网络资源
    /// </summary>
    /// <returns></returns>
    private IEnumerator initModelCacheOrWWW()
    {
        // Only slots that are still missing and whose bundle is already in the cache get loaded;
        // uncached bundles are skipped, not downloaded.
        for (int i = 0; i < getCount(); i++)
        {
            // Uses start plus slot with no ×3, so for pet and weapon HasModel rounds S+1 and S+2
            // down to S.
            int curItemID = getItemIDStart() + i;
            string assetBundlePath = getAssetBundleFileName(curItemID);
            if (!HasModel(curItemID))
            {
                if (Caching.IsVersionCached(assetBundlePath, getVersionByItemID(curItemID)))
                {
                    m_assetFromWWW = WWW.LoadFromCacheOrDownload(assetBundlePath, getVersionByItemID(curItemID));
                    // The coroutine resumes only after the cache request has finished,
                    // successfully or with an error.
                    yield return m_assetFromWWW;
                    if (string.IsNullOrEmpty(m_assetFromWWW.error))
                    {
                        if (!m_dicModel.ContainsKey(curItemID))
                        {
                            m_dicModel.Add(curItemID, null);
                        }
                        // Overwrites any earlier value, loading the asset named by the last path
                        // segment from the bundle.
                        m_dicModel[curItemID] = m_assetFromWWW.assetBundle.LoadAsset<GameObject>(getModelFrontName(curItemID));
                    }
                    else
                    {
                        HowinLog.Error("LoadFromCache ------->" + assetBundlePath + " Error. " + m_assetFromWWW.error);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 加载模型2
    /// </summary>
    /// <returns></returns>
    private IEnumerator InitModels1()
    {
        // Emptied first so that initModelLocal's Add calls do not hit keys left from an earlier
        // run.
        m_dicModel.Clear();
        if (!string.IsNullOrEmpty(getPrefabPath()))
            m_prefab = Resources.Load<GameObject>(getPrefabPath());
        if (!string.IsNullOrEmpty(getGiftFileName()))
        {
            if (m_giftprefab == null)
            {
                m_giftprefab = Resources.Load<GameObject>(getGiftFileName());
            }
        }
        // Resources models are loaded only at quality levels above 2; at lower levels only cached
        // bundles are used.
        if (QualitySettings.GetQualityLevel() > 2)
        {
            initModelLocal();
        }

        // Yielding the nested IEnumerator runs the cache pass to completion before unused assets
        // are released.
        yield return initModelCacheOrWWW();

        Resources.UnloadUnusedAssets();
    }
    public void InitModels()
    {
        // Stopping by name and starting again restarts the loader if it is already running; the
        // string-based StopCoroutine only affects coroutines started with the string overload.
        StopCoroutine("InitModels1");
        StartCoroutine("InitModels1");
    }


    /// <summary>
    /// 加载性别礼物
    /// </summary>
    /// <returns></returns>
    public static GameObject loadModelGift()
    {
        // Returns an instance of the first registered helper's gift prefab in dictionary order, or
        // null when no helper has one.
        foreach (KeyValuePair<ItemIDCustom, GameModelHelper> item in m_dicHelper)
        {
            if (item.Value.m_giftprefab != null)
            {
                return GameObject.Instantiate(item.Value.m_giftprefab);
            }
        }
        return null;
    }


    /// <summary>
    /// 加载AB 资源
    /// </summary>
    /// <param name="itemID"></param>
    public void DownloadAsset(int itemID)
    {
        // Starting by name after stopping by name restarts the download if one is already running
        // from this method.
        StopCoroutine("Download");
        StartCoroutine("Download", itemID);
    }

    public int getLoadCount()
    {
        return m_loadCount;
    }

    private IEnumerator DownloadAllAsset1(bool isClear)
    {
        // Reset at each run so that getLoadCount reports progress of the current batch only.
        m_loadCount = 0;
        for (int i = 0; i < this.getCount(); ++i)
        {
            if (!HasModel(getItemIDStart() + i))
            {
                // Bundles download one after another, since each slot waits for the previous
                // Download to finish.
                yield return Download(getItemIDStart() + i);
                m_loadCount++;
            }
        }
        // Clearing drops every model reference, including ones that were present before this run.
        if (isClear)
        {
            m_dicModel.Clear();
        }
    }

    /// <summary>
    /// 下载游戏模型
    /// </summary>
    /// <param name="isClear"></param>
    public void DownloadAllAssetWithClear(bool isClear = false)
    {
        StopCoroutine("DownloadAllAsset1");
        StartCoroutine("DownloadAllAsset1", isClear);
    }

    public void Awake()
    {
        // The last helper to wake for an m_itemIDStart is the one registered, also when the start
        // scene loads again. The instance field keeps the last helper to wake.
        m_dicHelper[m_itemIDStart] = this;
        // Passing the component keeps its whole GameObject alive across scene loads.
        DontDestroyOnLoad(this);
        instance = this;
    }

    public static GameModelHelper getGameModelHelperByItemIDStart(ItemIDCustom id)
    {
        // Returns null for a category no helper has registered.
        if (m_dicHelper.ContainsKey(id))
        {
            return m_dicHelper[id];
        }
        return null;
    }

    /// <summary>
    /// 下载游戏模型
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    private IEnumerator Download(int itemID)
    {
        // Each call replaces m_assetFromWWW, which is what ProgressWWW and CancelDownLoadAsset act
        // on.
        m_assetFromWWW = WWW.LoadFromCacheOrDownload(getAssetBundleFileName(itemID), getVersionByItemID(itemID));
        yield return m_assetFromWWW;
        if ((m_assetFromWWW != null) && string.IsNullOrEmpty(m_assetFromWWW.error))
        {
            if (!m_dicModel.ContainsKey(itemID))
            {
                m_dicModel.Add(itemID, null);
            }
            // Any earlier entry for this ID is overwritten; unlike HasModel, the key here is the
            // raw ID with no grouping by three.
            m_dicModel[itemID] = m_assetFromWWW.assetBundle.LoadAsset<GameObject>(getModelFrontName(itemID));
            Resources.UnloadUnusedAssets();
            if (s_callback != null)
            {
                // Listeners receive the raw item ID, and only after a successful load; failures
                // notify no one.
                s_callback(itemID);
            }
        }
        else
        {
            // On failure addVersionByItemID is called only when UCommon reports an internet
            // connection; the error is logged either way.
            if (UCommon.IsHaveInternet)
            {
                addVersionByItemID(itemID);
            }
            HowinLog.Error("loadFormCache -----> " + getAssetBundleFileName(itemID) + " Error. " + m_assetFromWWW);
        }
    }

    /// <summary>
    /// 清除所有加载的AB
    /// </summary>
    public void CancelDownLoadAsset()
    {
        if (m_assetFromWWW != null)
        {
            // Disposing and nulling the field makes ProgressWWW return 0 afterwards.
            m_assetFromWWW.Dispose();
            m_assetFromWWW = null;
        }
        StopCoroutine("Download");
        StopCoroutine("DownloadAllAsset1");
    }


    /// <summary>
    /// 判断模型是否都已加载成功
    /// </summary>
    /// <returns></returns>
    public bool isAllLoaded()
    {
        // Checks start plus slot for each slot; for pet and weapon HasModel rounds each ID to its
        // group's key first.
        for (int i = 0; i < getCount(); i++)
        {
            if (!HasModel(getItemIDStart() + i))
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// 获取本身的所有模型
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, GameObject> getAllModel()
    {
        // Returns the live dictionary, so changes made by the caller affect this helper's lookups.
        return m_dicModel;
    }

    /// <summary>
    /// 获取所有装备模型配置信息
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, ModelConfig> getAllModelConfig()
    {
        // Returns the shared static table, the same instance for every helper.
        return m_dictModelName;
    }

    /// <summary>
    /// 加载模型
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="isDefault"></param>
    /// <param name="modelType"></param>
    /// <returns></returns>
    public ModelInfoItem loadModle(int itemID, bool isDefault, string modelType = null)
    {
        // An ID below the start is read as a slot offset, e.g. start S and itemID 2 becomes S+2.
        if (itemID < (int)m_itemIDStart)
        {
            itemID += (int)m_itemIDStart;
        }
        // defaultObj is never set in this method, so it stays null.
        ModelInfoItem info = new ModelInfoItem();
        GameObject model = null;
        if (HasModel(itemID))
        {
            // A null or unrecognised modelType takes the default branch, which wraps without a
            // factory delegate.
            switch (modelType)
            {
                case "role":
                    {
                        // The delegate builds the wrapper by hand: a fresh m_prefab with the model
                        // instance as a child named "PlayerModel" at its local origin.
                        model = GameHelper.InstantiateObject(m_prefab, m_dicModel[itemID], delegate()
                        {
                            GameObject target = GameObject.Instantiate(m_dicModel[itemID]);
                            GameObject obj = GameObject.Instantiate(m_prefab);
                            target.transform.parent = obj.transform;
                            target.transform.localPosition = Vector3.zero;
                            target.name = "PlayerModel";
                            // Init receives the slot offset, e.g. S+3 sends 3; DontRequireReceiver
                            // avoids an error when no Init method exists.
                            obj.SendMessage("Init", (itemID - (int)m_itemIDStart), SendMessageOptions.DontRequireReceiver);
                            return obj;
                        }, isDefault);
                        info.modelObj = model;
                    }
                    break;
                case "pet":
                    {
                        // Rounds to the group key, e.g. S+7 becomes S+6, which is the key HasModel
                        // checked.
                        int petModelId = (int)m_itemIDStart + ((itemID - (int)m_itemIDStart) / 3) * 3;
                        model = GameHelper.InstantiateObject(m_prefab, m_dicModel[petModelId], delegate()
                        {
                            GameObject target = GameObject.Instantiate(m_dicModel[petModelId]);
                            GameObject obj = GameObject.Instantiate(m_prefab);
                            target.transform.parent = obj.transform;
                            target.transform.localPosition = Vector3.zero;
                            target.name = "Pet";
                            return obj;
                        }, isDefault);
                        // The offset is taken from ItemIDCustom.Pet rather than m_itemIDStart, so
                        // the two agree only in a helper whose start is Pet.
                        model.SendMessage("Init", (itemID - (int)ItemIDCustom.Pet), SendMessageOptions.DontRequireReceiver);
                        info.modelObj = model;
                    }
                    break;
                case "equipment":
                    {
                        // Grouped like pets, e.g. S+4 uses the model stored under S+3.
                        int eqpId = ((int)m_itemIDStart + ((itemID - (int)m_itemIDStart) / 3) * 3);
                        GameObject equipModel = GameHelper.InstantiateObject(m_dicModel[eqpId], null, null);
                        equipModel.name = "Model";
                        GameObject equipWrapper = null;
                        // Unity's implicit bool is false for a null or destroyed object; without a
                        // wrapper the bare model becomes modelObj.
                        if (m_prefab)
                        {
                            equipWrapper = GameHelper.InstantiateObject(m_prefab, null, null);
                            info.modelObj = equipWrapper;
                            equipModel.transform.parent = equipWrapper.transform;
                            equipModel.transform.localPosition = Vector3.zero;
                        }
                        else
                        {
                            info.modelObj = equipModel;
                        }

                    }
                    break;
                case "Driver":
                    {
                        model = GameHelper.InstantiateObject(m_prefab, m_dicModel[itemID], delegate()
                        {
                            GameObject target = GameObject.Instantiate(m_dicModel[itemID]);
                            GameObject obj = GameObject.Instantiate(m_prefab);
                            target.transform.parent = obj.transform;
                            target.transform.localPosition = Vector3.zero;
                            target.name = "DriverModel";
                            obj.SendMessage("Init", (itemID - (int)m_itemIDStart), SendMessageOptions.DontRequireReceiver);
                            return obj;
                        }, isDefault);
                        info.modelObj = model;
                    }
                    break;
                default:
                    GameObject itemModel = GameHelper.InstantiateObject(m_dicModel[itemID], null, null);
                    itemModel.name = "Model";
                    GameObject itemWrapper = null;
                    if (m_prefab)
                    {
                        itemWrapper = GameHelper.InstantiateObject(m_prefab, null, null);
                        info.modelObj = itemWrapper;
                        itemModel.transform.parent = itemWrapper.transform;
                        itemModel.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        info.modelObj = itemModel;
                    }
                    break;
            }
        }
        else
        {
            // Not yet stored: each branch loads from Resources at once, stores the result and
            // builds from it.
            switch (modelType)
            {
                case "role":
                    {
                        GameObject roleModelPre = Resources.Load<GameObject>(getModelPath(itemID));
                        m_dicModel[itemID] = roleModelPre;
                        model = GameHelper.InstantiateObject(m_prefab, roleModelPre, delegate()
                        {
                            GameObject target = GameObject.Instantiate(roleModelPre);
                            GameObject obj = GameObject.Instantiate(m_prefab);
                            target.transform.parent = obj.transform;
                            target.transform.localPosition = Vector3.zero;
                            target.name = "PlayerModel";
                            obj.SendMessage("Init", (itemID - (int)m_itemIDStart), SendMessageOptions.DontRequireReceiver);
                            return obj;
                        }, false);
                        info.modelObj = model;
                    }
                    break;
                case "pet":
                    {
                        // The path uses the group number, not the ×3 key: with Pet start S, itemID
                        // S+7 loads slot 2 (path argument 3) and stores it under S+6.
                        GameObject petModelPre = Resources.Load<GameObject>(getModelPath((int)m_itemIDStart + ((itemID - (int)m_itemIDStart) / 3)));
                        int petModelId = (int)m_itemIDStart + ((itemID - (int)m_itemIDStart) / 3) * 3;
                        m_dicModel[petModelId] = petModelPre;

                        model = GameHelper.InstantiateObject(m_prefab, petModelPre, delegate()
                        {
                            GameObject target = GameObject.Instantiate(petModelPre);
                            GameObject obj = GameObject.Instantiate(m_prefab);
                            target.transform.parent = obj.transform;
                            target.transform.localPosition = Vector3.zero;
                            target.name = "Pet";
                            return obj;
                        }, false);
                        model.SendMessage("Init", (itemID - (int)ItemIDCustom.Pet), SendMessageOptions.DontRequireReceiver);
                        info.modelObj = model;
                    }
                    break;
                case "equipment":
                    {
                        // For equipment, getModelPath(S+2) reads data record S+6, the same key the
                        // model is stored under here.
                        GameObject equipModelPre = Resources.Load<GameObject>(getModelPath((int)m_itemIDStart + ((itemID - (int)m_itemIDStart) / 3)));

                        int eqpId = (int)m_itemIDStart + ((itemID - (int)m_itemIDStart) / 3) * 3;
                        m_dicModel[eqpId] = equipModelPre;
                        GameObject equipModel = GameHelper.InstantiateObject(equipModelPre, null, null);
                        equipModel.name = "Model";
                        GameObject equipWrapper = null;
                        if (m_prefab)
                        {
                            equipWrapper = GameHelper.InstantiateObject(m_prefab, null, null);
                            info.modelObj = equipWrapper;
                            equipModel.transform.parent = equipWrapper.transform;
                            equipModel.transform.localPosition = Vector3.zero;
                        }
                        else
                        {
                            info.modelObj = equipModel;
                        }
                    }
                    break;
                case "Driver":
                    {
                        GameObject driverModelPre = Resources.Load<GameObject>(getModelPath(itemID));
                        m_dicModel[itemID] = driverModelPre;
                        model = GameHelper.InstantiateObject(m_prefab, driverModelPre, delegate()
                        {
                            GameObject target = GameObject.Instantiate(driverModelPre);
                            GameObject obj = GameObject.Instantiate(m_prefab);
                            target.transform.parent = obj.transform;
                            target.transform.localPosition = Vector3.zero;
                            target.name = "DriverModel";
                            obj.SendMessage("Init", (itemID - (int)m_itemIDStart), SendMessageOptions.DontRequireReceiver);
                            return obj;
                        }, false);
                        info.modelObj = model;
                    }
                    break;
                default:
                    // Resources.Load returns null for a missing asset; that null is stored, so
                    // HasModel stays false for this ID.
                    GameObject itemModelPre = Resources.Load<GameObject>(getModelPath(itemID));
                    m_dicModel[itemID] = itemModelPre;
                    GameObject itemModel = GameHelper.InstantiateObject(itemModelPre, null, null);
                    itemModel.name = "Model";
                    GameObject itemWrapper = null;
                    if (m_prefab)
                    {
                        itemWrapper = GameHelper.InstantiateObject(m_prefab, null, null);
                        info.modelObj = itemWrapper;
                        itemModel.transform.parent = itemWrapper.transform;
                        itemModel.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        info.modelObj = itemModel;
                    }
                    break;
            }
        }

        return info;
    }

    /// <summary>
    /// 模型池化
    /// </summary>
    /// <param name="numberPush"></param>
    /// <param name="isDefault"></param>
    /// <param name="isUse"></param>
    public void initPoor(int numberPush, bool isDefault = false, bool isUse = true)
    {
        // Walks the stored models and stops the whole loop at the first null value in dictionary
        // order; loadModle gets a null modelType, so each model takes the default wrapping.
        foreach (KeyValuePair<int, GameObject> item in m_dicModel)
        {
            if (item.Value == null)
            {
                break;
            }
            ModelInfoItem info;
            info = loadModle(item.Key, isDefault, null);
            // The default or Equip_Start path pools defaultObj when set, else modelObj; either way
            // the instance is first parented under the buffer transform.
            if (isDefault || m_itemIDStart == ItemIDCustom.Equip_Start)
            {
                info.modelObj.transform.parent = GameHelper.getBufferTransform();
                DestroyObject(info.defaultObj != null ? info.defaultObj : info.modelObj, item.Key, isUse);
            }
            else
            {
                info.modelObj.transform.parent = GameHelper.getBufferTransform();
                DestroyObject(info.modelObj, item.Key, isUse);
            }
        }
    }

    /// <summary>
    /// 根据是否池化，封装对象池类
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="itemID"></param>
    /// <param name="isUse"></param>
    public void DestroyObject(GameObject obj, int itemID, bool isUse)
    {
        // Pooling uses the stored prefab as the pool key, so itemID must be a key of m_dicModel or
        // the indexer throws.
        if (isUse)
        {
            GameHelper.DestroyObject(obj, m_dicModel[itemID]);
        }
        else
        {
            GameObject.Destroy(obj);
        }
    }

    public ModelInfoItem loadModle(int itemID)
    {
        // Same as calling with isDefault false and no modelType, which selects the default branch.
        return loadModle(itemID, false);
    }

    public static void LoadConfig()
    {
        // Returns at once while the table has entries, so a reload must clear it first, as OnCfg
        // does.
        if (m_dictModelName.Count > 0) return;
        List<ModelConfig> data = new List<ModelConfig>();
        foreach (ModelConfig modelcg in data)
        {
            // Dictionary.Add throws if two configs share an ItemID.
            m_dictModelName.Add(modelcg.ItemID, modelcg);
        }
    }

    private static void OnCfg(string cf)
    {
        // Only a notification that names this helper's config clears and reloads the shared table.
        if (cf.Equals(c_pathName))
        {
            m_dictModelName.Clear();
            LoadConfig();
        }
    }

}

/// <summary>
/// Result of loadModle: modelObj is the root instance to place, either the m_prefab wrapper or the
/// bare model.
/// </summary>
public class ModelInfoItem
{
    public GameObject defaultObj = null;
    public GameObject modelObj = null;
}

public class ModelGamePoor
{
    /// <summary>
    /// 具体模型
    /// </summary>
    public GameObject obj;
    /// <summary>
    /// 模型加载数量
    /// </summary>
    public int cachePoorNumber = 1;
}

/// <summary>
/// One model config entry; LoadConfig keys it by ItemID in the shared static table.
/// </summary>
public class ModelConfig
{
    public int ItemID = 1200;
    public string decription;
    public string modelName = "Drivers/Model/Driver_1";
    public int cachePoorNumber = 1;
}
