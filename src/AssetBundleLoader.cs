/*
 * For the Assets bundle type, waits for the cache, fetches a bundle through the versioned cache,
 * and then either instantiates its main asset or applies a portrait and a prefab to character slot
 * 32.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class AssetBundleLoader : MonoBehaviour
{
    public BundleType _bundleType;
    public string BundleURL;
    public string sceneBundleName;

    public int version;
    public bool image;
    public bool prefab;
    public string[] AssetName = new string[0];

    // Use this for initialization
    void Start()
    {
        switch (_bundleType)
        {
            case BundleType.Assets:
                StartCoroutine(AssetDownloadAndCache());
                break;

        }

    }
    IEnumerator AssetDownloadAndCache()
    {
        float startTime = Time.realtimeSinceStartup;

        // LoadFromCacheOrDownload needs Caching.ready, so the coroutine yields frame by frame
        // until it is.
        while (!Caching.ready) { yield return null; }
        // Downloading
        using (WWW www = WWW.LoadFromCacheOrDownload(BundleURL, version))
        {
            // A changed version number forces a fresh download instead of using the cached copy.
            yield return www;

            if (www.error != null) { throw new System.Exception("WWW download had an error:" + www.error); }
            AssetBundle bundle = www.assetBundle; // Getting the assetbundle out from WWW
            // An empty first name means the main asset is instantiated; otherwise AssetName[1]
            // names the portrait and AssetName[0] the prefab.
            if (AssetName[0] == string.Empty)
            {
                Instantiate(bundle.mainAsset);
            }
            else
            {
                if (image)
                {
                    Texture2D portrait = bundle.LoadAsset(AssetName[1]) as Texture2D;
                    print(portrait.name);
                    Singletone<AssetBundleAdapter>.instance.ChangeCharacterPortraitWhenBuy(32, portrait);
                }
                if (prefab) { Singletone<AssetBundleAdapter>.instance.ChangeCharacterPrefab(32, bundle, AssetName[0]); }
            }

            // Unload(false) frees the bundle but keeps the assets already loaded from it.
            bundle.Unload(false);
            // Counting time for getting the asset in seconds
            float elapsedTime = Time.realtimeSinceStartup - startTime;
            print("Downloaded and instantiated in " + elapsedTime + " s");
        }
    }



}
