/*
 * Edit-mode helper that keeps an instance of the selected game's App prefab in the scene. Awake
 * loads the prefab from Resources if no App exists. Update destroys the current App and loads a
 * new one whenever the inspector selection changes. Both paths return immediately while the game
 * is playing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameAppBootstrapper : MonoBehaviour
{
    [SerializeField]
    public AllTheGames _GameToBootstrap;

    [HideInInspector]
    public string GamePathName
    {
        get
        {
            return "SlotsApp_" + _GameToBootstrap.ToString();
        }
    }

    /// <summary>
    /// The game loaded last; Update compares it with the inspector selection to detect a change.
    /// </summary>
    private AllTheGames _LastGameToBootstrap;

    void Awake()
    {
        TryToLoadApp();
    }

    void Update()
    {
        if (Application.isPlaying)
        {
            return;
        }

        if (_LastGameToBootstrap != _GameToBootstrap)
        {
            if (HasApp())
            {
                // DestroyImmediate is used because deferred Destroy is not allowed in edit mode.
                DestroyImmediate(ExistingApp.gameObject);
                Debug.LogError("Destroyed old <Game>App");
            }
            TryToLoadApp();
        }
    }


    private void TryToLoadApp()
    {
        if (Application.isPlaying)
        {
            return;
        }

        if (!HasApp())
        {
            // For example, a game named Foo loads from the Resources path game/Foo/SlotsApp_Foo.
            string path = "game/" + _GameToBootstrap.ToString() + "/" + GamePathName;
            GameObject prefab = Resources.Load(path) as GameObject;
            if (prefab == null)
            {
                Debug.LogError(this.gameObject + " tried to load a "
                                + GamePathName
                                + " for you, but no "
                                + GamePathName
                                + " prefab exists in game/"
                                + GamePathName
                                + "/ -- please move your <Game>App prefab to that location. -Alex :)");
                return;
            }

            GameObject instance = Instantiate(prefab) as GameObject;
            instance.name = GamePathName + "App (store copy)";
            Debug.LogError(this.gameObject + " loaded a " + instance.name + " for you! :)");
        }
        // This is also recorded when an App already existed, so an existing App is only replaced
        // on a real change. It is skipped when the prefab is missing, so Update retries on every
        // edit-mode frame.
        _LastGameToBootstrap = _GameToBootstrap;
    }

    private bool HasApp()
    {
        bool hasApp = false;
        if (null != ExistingApp)
        {
            hasApp = true;
        }
        return hasApp;
    }

    private App ExistingApp
    {
        get
        {
            // Any App in the scene counts, whichever game it belongs to.
            return FindObjectOfType<App>();
        }
    }
}
