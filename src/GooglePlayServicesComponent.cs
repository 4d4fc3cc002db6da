/*
 * Starts the play-games service plugin once, during the component's main-thread initialisation,
 * because RunInMainThread is overridden to true.
 */
using UnityEngine;
using pririto.plugins;


public class GooglePlayServicesComponent : AppComponent {
    public GooglePlayServicesComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "GooglePlayServicesComponent";
    }

    public override bool RunInMainThread {
        get {
            return true;
        }
    }

	public override void initializeOnMainThread() {
		GameServicesPlugin.Init();
	}
}
