using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Do not attach this script to any scene object. 
/// It is a singleton instance created a runtime and loaded automatically
/// To access this object use LoadRemoteAsset.Instance.ExecuteRequest()
/// </summary>

public class LoadRemoteAsset : MonoBehaviour {

    #region - - Singleton Access -
    static LoadRemoteAsset instance;
    public static LoadRemoteAsset Instance
    {
        get
        {
            // Unity's overloaded bool test also treats a destroyed instance as missing, so a new
            // GameObject and component are created in that case too.
            if (!instance)
            {
                var go = new GameObject();
                go.name = "LoadRemoteAsset GameObject";
                instance = go.AddComponent<LoadRemoteAsset>();
                // Sets the base location that bundle names and the extension are appended to.
                instance.urlToLoad = "http://cdn.slotcontent.example/blackjack/v1/";
            }

            return instance;
        }
    }
    #endregion

    [SerializeField] bool executing;
    [SerializeField] private string assetToLoad = "AdamEve";
    [SerializeField]
    private string urlToLoad = "The URL";
    [SerializeField] private int assetVersion = 1;
    List<Dictionary<string, string>> RequestsQueue = new List<Dictionary<string, string>>();

    static string fileExtension = ".unity3d";
    static Dictionary<string, AssetBundle> loadedMachines = new Dictionary<string, AssetBundle>();
  

    void Awake() {
        // Keeps the loader, and a download in progress, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public void ExecuteRequest(string bundleName, int bundleVersion) {
        // While a request runs, new ones wait in the queue. Otherwise the request is written into
        // the current fields and starts at once.
        if (executing) {
            EnqueueRequest(bundleName, bundleVersion);
        } else {
            assetToLoad = bundleName;
            assetVersion = bundleVersion;
            StartCoroutine(Execute());
        }
    }

    public AssetBundle GetBundle(string bundleName) {
        return loadedMachines.ContainsKey(bundleName) ? loadedMachines[bundleName] : null;
    }

    public bool AssetLoaded(string bundleName) {
        return loadedMachines.ContainsKey(bundleName);
    }

    void EnqueueRequest(string assetToLoad, int assetVersion) {
        // The version is stored as a string and turned back into an int with int.Parse in Dequeue.
        RequestsQueue.Add(new Dictionary<string, string>() {
            {"asset", assetToLoad}, 
            {"assetVersion", assetVersion.ToString()}
        });
    }

    IEnumerator Execute() {
        int desiredVersion = assetVersion;
        if (loadedMachines.ContainsKey(assetToLoad)) {
            NotifyAssetDownloaded();
        } else {
            executing = true;

            // The version number decides whether the cached copy of the bundle can be reused. For
            // example, bundle "X" with version 2 is requested from the base location followed by
            // "X.unity3d".
            WWW loadingClass = WWW.LoadFromCacheOrDownload(urlToLoad + assetToLoad + fileExtension, desiredVersion);
            yield return loadingClass;
            // A failed download is only logged. No notification is sent, but the queue still moves
            // on.
            if (loadingClass.error != null) {
                Debug.LogError("LoadRemoteAssets :: Error loading: " + assetToLoad + ": " + loadingClass.error);
            } else {
                // The key is checked again, because the dictionary is static and may have gained
                // this bundle since the check at the start.
                if (!loadedMachines.ContainsKey(assetToLoad)) {
                    loadedMachines.Add(assetToLoad, loadingClass.assetBundle);
                } else {
                    loadedMachines[assetToLoad] = loadingClass.assetBundle;
                }
                NotifyAssetDownloaded();
            }
            loadingClass.Dispose();
        }

        Cleanup();
        Dequeue();
    }

    /// <summary>
    /// Reads assetToLoad, so it must run before Cleanup sets that field to null.
    /// </summary>
    private void NotifyAssetDownloaded() {
        if (MonoSingleton<BLLCreator>.Instance) {
            MonoSingleton<BLLCreator>.Instance.NotifyMachineDownloaded(assetToLoad);
        }
    }

    public static Dictionary<string, AssetBundle> LoadedMachines {
        get { return LoadRemoteAsset.loadedMachines; }
    }


    void Cleanup() {
        this.assetVersion = 0;
        this.assetToLoad = null;
    }

    void Dequeue() {
        if (RequestsQueue.Count > 0) {
            var item = RequestsQueue[0];
            RequestsQueue.RemoveAt(0);
            this.assetToLoad = item["asset"];
            this.assetVersion = int.Parse(item["assetVersion"]);
            StartCoroutine(Execute());
        } else {
            executing = false;
        }
    }
}
