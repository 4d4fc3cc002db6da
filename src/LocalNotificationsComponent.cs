/*
 * On the main thread, initialises the local notifications plugin with the game name and then
 * schedules the daily reminder, so the plugin is ready before anything is scheduled.
 */
using pririto.plugins;
using pririto.common;

public class LocalNotificationsComponent : AppComponent {
    public LocalNotificationsComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "LocalNotificationsComponent";
    }

    public override bool RunInMainThread {
        get {
            return true;
        }
    }

    public override void initializeOnMainThread() {
        LocalNotificationsPlugin.Initialize(this.gameName, true);
        ScheduleNotificationManager.scheduleLocalNotifications(NotificationType.DAILY_REMINDER);
    }

}
