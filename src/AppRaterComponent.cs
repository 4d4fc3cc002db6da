/*
 * Re-applies the update prompt with UpdatePromptConfig whenever the server reports an update,
 * initial or later. It also exposes overridable rating defaults for subclasses.
 */
using UnityEngine;
using pririto.storage;
using pririto.plugins;

public class AppRaterComponent : AppComponent {
    public AppRaterComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "AppRaterComponent";
    }

    public override void onStartApp() {
    }

    public override void onInitialServerUpdate() {
        ShowUpdatePrompt();
    }

    public override void onServerUpdate() {
        ShowUpdatePrompt();
    }

    void ShowUpdatePrompt() {
        UpdatePrompt.Init(UpdatePromptConfig);
    }

    /// <summary>
    /// The base version returns a new empty dictionary on each read; subclasses override it to
    /// supply real settings.
    /// </summary>
    public virtual JsonDictionary UpdatePromptConfig {
        get {
            return new JsonDictionary();
        }
    }

    public virtual int CreditsForRating {
        get {
            return 500;
        }
    }

    public virtual int DaysUntilPrompt {
        get {
            return 1;
        }
    }

    public virtual int LaunchesUntilPrompt {
        get {
            return 2;
        }
    }
}
