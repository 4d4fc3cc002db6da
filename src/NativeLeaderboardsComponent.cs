/*
 * Checks ShouldInitializeLeaderboards at app start and returns early when a subclass overrides it
 * to false; the base value is always true.
 */
using pririto.plugins;

public class NativeLeaderboardsComponent : AppComponent {
    public NativeLeaderboardsComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "NativeLeaderboardsComponent";
    }

    public override void onStartApp() {
        if (!this.ShouldInitializeLeaderboards) {
            return;
        }
    }

    public virtual bool ShouldInitializeLeaderboards {
        get {
            return true;
        }
    }
}
