/*
 * Loads images by url into UI Image components or callbacks, caching each downloaded picture as a
 * PNG file under the app's persistent data folder. loadAsyncImage registers an Image or callback
 * under its url and then calls loadImg, which starts a download coroutine if no cache file named
 * after the url's hash exists, or a local read otherwise. Both coroutines end in
 * onImgLoadComplete, which hands the texture to every Image and callback waiting on that url and
 * drops them from the shared dictionaries. Each request starts its own load, so the first load to
 * finish for a url serves everything waiting on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using System.IO;
using UnityEngine.UI;

public class FileLoader : MonoBehaviour
{
    //回调
    public delegate void LoadImgCallback(Texture tex);
    private LoadImgCallback callback;
    private Image imgTexture;
    //加载结束之后的处理
    private LoadOverResault loadOverResault;

    private static FileLoader _instance = null;

    /// <summary>
    /// Creates the component on first access on a GameObject kept across scene loads; Awake runs
    /// during AddComponent, so the cache folder and dictionaries exist before the instance is
    /// returned.
    /// </summary>
    public static FileLoader instance {
        get
        {
            //如果 _instance 为空的话
            if (_instance == null)
            {
                //在场景中创建一个空物体
                GameObject go = new GameObject();
                //将空物体的名字命名为FileLoader
                go.name = "FileLoader";
                //DontDestroyOnLoad()：当一个游戏物体被设置为该方法参数时，可以保证当场景切换时该物体不会被销毁
                DontDestroyOnLoad(go);
                //将脚本添加到该空物体
                _instance = go.AddComponent<FileLoader>();
            }
            return _instance;
        }
    }

    private string path = "";   //保存路径

    /// <summary>
    /// Holds the Images waiting on each url, from the first request until that url's load
    /// completes.
    /// </summary>
    private Dictionary<string, List<Image>> textureList = null;
    private Dictionary<string, List<LoadImgCallback>> methodList = null;

    //存储路径
    private void Awake()
    {
        // The cache folder must exist before File.WriteAllBytes can write into it.
        path = Application.persistentDataPath + "/" + "ImageCache" + "/";
        if (!Directory.Exists(path))   //检查目录是否已经存在
        {
            Directory.CreateDirectory(path);
        }
        textureList = new Dictionary<string, List<Image>>();
        methodList = new Dictionary<string, List<LoadImgCallback>>();
    }

    /// <summary>
    /// 加载图片，load结束之后会直接作用于传进来的texture
    /// </summary>
    public void loadAsyncImage(string url, Image _imgTexture)
    {
        loadOverResault = LoadOverResault.SET;
        imgTexture = _imgTexture;
        // Several Images may wait on one url, and all of them get the same sprite when the load
        // finishes.
        if (!textureList.ContainsKey(url))
        {
            List<Image> imgList = new List<Image>();
            imgList.Add(_imgTexture);
            textureList.Add(url, imgList);
        }
        else
        {
            textureList[url].Add(_imgTexture);
        }
        loadImg(url);
    }

    /// <summary>
    /// 加载图片，之后会根据回调来获取相应的texture
    /// </summary>
    public void loadAsyncImage(string url, LoadImgCallback _callback)
    {
        loadOverResault = LoadOverResault.CALLBACK;
        this.callback = _callback;
        if (!this.methodList.ContainsKey(url))
        {
            List<LoadImgCallback> methodList = new List<LoadImgCallback>();
            methodList.Add(_callback);
            this.methodList.Add(url, methodList);
        }
        else
        {
            this.methodList[url].Add(_callback);
        }
        loadImg(url);
    }


    /// <summary>
    /// 加载图片
    /// </summary>
    //url：要下载图片的链接
    void loadImg(string url)
    {
        //通过读取ulr包含的路径来判断本地是否已经包含该图片
        if (!File.Exists(path + url.GetHashCode()))
        {
            //如果图片不存在本地图片中，下载该图片
            StartCoroutine(downloadImg(url));
        }
        else
        {
            //如果图片已存在本地图片中 读取本地图片
            StartCoroutine(loadLocalImg(url));
        }

    }
    /// <summary>
    /// Saves the picture under the url's hash code as the file name, the same name loadImg checks,
    /// so the next load of that url reads the file instead.
    /// </summary>
    IEnumerator downloadImg(string url)
    {
        //加载图片
        WWW www = new WWW(url);
        yield return www;

        Texture2D texture2D = www.texture;

        //使用PNG的格式编码
        byte[] pictureData = texture2D.EncodeToPNG();

        //存储图片 参数1：存储路径  参数2：图片文件
        if (string.IsNullOrEmpty(www.error))
            File.WriteAllBytes(path + url.GetHashCode(), pictureData);

        // A good download's file is written before the waiting slots or callbacks receive the
        // texture; a failed one is not kept, so a later load tries the url again.
        onImgLoadComplete(texture2D, url);
    }

    IEnumerator loadLocalImg(string url)
    {
        string localUrl = "file:///" + path + url.GetHashCode();
        WWW www = new WWW(localUrl);
        yield return www;

        onImgLoadComplete(www.texture, url);
    }

    void onImgLoadComplete(Texture img, string url)
    {
        if (textureList.ContainsKey(url))
        {
            // The keys are copied into a list because entries are removed from the dictionary
            // inside the loop.
            List<string> keys = new List<string>(textureList.Keys);
            foreach (string key in keys)
            {
                if (key == url)
                {
                    if (textureList[key] != null)
                    {
                        //重新转换下 把texture2d 转成sprite
                        Sprite sprite = new Sprite();
                        // One sprite covers the whole texture with its pivot at the bottom-left
                        // corner and is shared by all waiting Images; null or destroyed Images are
                        // skipped.
                        sprite = Sprite.Create(img as Texture2D, new Rect(0, 0, img.width, img.height), new Vector2(0, 0));
                        foreach (Image image in textureList[key])
                        {
                            if (image != null)
                            {
                                image.sprite = sprite;
                            }
                        }
                    }
                    // Once the url is removed, a later load of the same url finds no waiting
                    // Images.
                    textureList.Remove(key);
                }
            }
        }
        if (methodList.ContainsKey(url))
        {
            List<string> keys = new List<string>(methodList.Keys);
            foreach (string key in keys)
            {
                if (key == url)
                {
                    if (methodList[key] != null)
                    {
                        if (methodList[key] != null)
                        {
                            foreach (LoadImgCallback m in methodList[key])
                            {
                                if (m != null)
                                    m(img);
                            }
                        }
                        // Callbacks are removed only after all of them have run, so each
                        // registered callback is called once.
                        methodList.Remove(key);
                    }

                }
            }
        }
    }
}
