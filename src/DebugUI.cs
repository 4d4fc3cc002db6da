/*
 * Draws an on-screen debug panel listing the displayed window and the queued windows from
 * AbstractWindowsManager. The panel appears only after onDebugClicked sets the flag and hides
 * again when its "X" button is pressed. On devices that AllowedDevices.CompanyDevice rejects, the
 * object deactivates itself in Start.
 */
using UnityEngine;

public class DebugUI : MonoBehaviour
{
    bool isDisplaying = false;

    /// <summary>
    /// OnGUI runs every GUI event, so both window queries are rebuilt each frame while the panel is
    /// visible.
    /// </summary>
    void OnGUI() {
        if (isDisplaying) {
            DrawUI();
        }
    }

    string GetCurrentWindowName(){
        return AbstractWindowsManager.Instance.DebugGetCurrentWindowName ();
    }

    string GetQueuedWindowsList(){
        return AbstractWindowsManager.Instance.DebugGetQueuedWindowsList ();
    }

    private void Start() {
        if(!AllowedDevices.CompanyDevice()){
            NGUITools.SetActive(this.gameObject,false);
        }
    }

    void DrawUI(){
        // The area is half the screen in each dimension and centred: on a 1920x1080 screen it
        // starts at (480, 270) and is 960x540.
        GUILayout.BeginArea(new Rect(Screen.width/2 - Screen.width/2/2, Screen.height/2 - Screen.height/2/2,Screen.width/2,Screen.height/2),GUIStyle.none);
            GUI.color = Color.green;

        GUILayout.Box("Displayed Window: " + GetCurrentWindowName() + "\nQueued Windows: \n" + GetQueuedWindowsList());
        
        
        if(GUILayout.Button("X")){
            isDisplaying=false;
        }

        GUILayout.EndArea();
    }
    

    /// <summary>
    /// Nothing in these files calls this method, so it is reached by name, for example through a
    /// message, and only switches the panel on.
    /// </summary>
    void onDebugClicked(){
        isDisplaying = true;
    }

}
