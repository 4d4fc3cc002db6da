/*
 * Builds one slider per pushList entry under a grid and binds each to a local notification type.
 * The first OnSliderChange a slider receives only loads every slider's on/off state from the
 * notification plugin. Later changes enable or disable the matching notification and switch the
 * slider's light. The ALL slider toggles all notifications and copies its value to every slider.
 * Because sliders are added as children of the grid, they look for PushNotificationSliders on the
 * grid's object.
 */
using System.Collections.Generic;
using pririto.plugins;
using UnityEngine;

public class PushNotificationSliders: MonoBehaviour {
    public enum UI_PUSH_TYPE {
        ALL,
        BONUS_CREDITS,
        BRIBE_CYCLE,
        COUPON_EXPIRATION,
        EGG_HATCH,
        NEW_SCRAPBOOK,
        HAPPY_HOUR
    }
    public UIGrid grid;
    public GameObject prefab;
    public List<UI_PUSH_TYPE> pushList = new List<UI_PUSH_TYPE>();

    /// <summary>
    /// Filled in pushList order, so index a here matches pushList[a].
    /// </summary>
    private List<UIPushSlider> sliderList = new List<UIPushSlider>();
    public List<UIPushSlider> SliderList {
        get {
            return sliderList;
        }
    }

    // Use this for initialization
    void Start () {
        this.CreateSliders();
    }

    void CreateSliders()
    {
        // An empty pushList creates no sliders and skips the grid reposition.
        if (this.pushList.Count > 0)
        {
            for (int a = 0; a < this.pushList.Count; a++)
            {
                GameObject go = NGUITools.AddChild(this.grid.gameObject, this.prefab);
                UIPushSlider slider = go.GetComponent<UIPushSlider>();
                slider.SetParams(this.GetNameFromType(this.pushList[a]) , this.pushList[a]);
                this.SliderList.Add(slider);
            }

            this.grid.Reposition();
        }
    }

    /// <summary>
    /// Gives each slider its label text; a value without a case yields an empty string.
    /// </summary>
    public string GetNameFromType(UI_PUSH_TYPE type)
    {
        string name = string.Empty;
        switch (type)
        {
            case UI_PUSH_TYPE.ALL:
                name = "All";
                break;
            case UI_PUSH_TYPE.BONUS_CREDITS:
                name = "Bonus Chips";
                break;
            case UI_PUSH_TYPE.BRIBE_CYCLE:
                name = "Bribe Cycle";
                break;
            case UI_PUSH_TYPE.COUPON_EXPIRATION:
                name = "Coupon Expiration";
                break;
            case UI_PUSH_TYPE.EGG_HATCH:
                name = "Eggs";
                break;
            case UI_PUSH_TYPE.HAPPY_HOUR:
                name = "Happy Hour";
                break;
            case UI_PUSH_TYPE.NEW_SCRAPBOOK:
                name = "Scrapbook";
                break;
        }
        return name;
    }
}

public class UIPushSlider : MonoBehaviour {

    public UILabel name;
    public UISlider slider;
    public GameObject light;
    public PushNotificationSliders.UI_PUSH_TYPE type;

    private PushNotificationSliders PNS;
    private bool isReady = false;

    public void OnClick()
    {
        // Snaps to the ends: any value below 1 becomes 1 and 1 becomes 0, so a click toggles fully
        // on or off.
        this.slider.sliderValue = this.slider.sliderValue < 1 ? 1 : 0;
    }

    public void SetParams(string labelName , PushNotificationSliders.UI_PUSH_TYPE eType )
    {
        this.type = eType;
        this.name.text = labelName;
    }

    public void OnSliderChange()
    {
        // The first change event only sets isReady and loads every slider from the plugin state,
        // leaving notifications unchanged.
        if (!this.isReady)
        {
            this.isReady = true;
            this.InitializeAllSliders();
            return;
        }

        // Only a full value of 1 counts as on, so 0.99 is off.
        bool val = this.slider.sliderValue < 1 ? false : true;

        switch (this.type)
        {
            case PushNotificationSliders.UI_PUSH_TYPE.ALL :
                if (val)
                    LocalNotificationsPlugin.EnableNotifications();
                else
                    LocalNotificationsPlugin.DisableNotifications();
                this.SetAllSliderValues(this.slider.sliderValue);
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.BONUS_CREDITS:
                if (val)
                    LocalNotificationsPlugin.EnableNotification(NotificationType.BONUS_CREDITS);
                else
                    LocalNotificationsPlugin.DisableNotification(NotificationType.BONUS_CREDITS);
                break;
            // Bribe-cycle and scrapbook sliders change only their light, not any notification
            // setting.
            case PushNotificationSliders.UI_PUSH_TYPE.BRIBE_CYCLE:
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.COUPON_EXPIRATION:
                if (val)
                    LocalNotificationsPlugin.EnableNotification(NotificationType.COUPON_EXPIRATION);
                else
                    LocalNotificationsPlugin.DisableNotification(NotificationType.COUPON_EXPIRATION);
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.EGG_HATCH:
                if (val)
                    LocalNotificationsPlugin.EnableNotification(NotificationType.EGG_HATCH);
                else
                    LocalNotificationsPlugin.DisableNotification(NotificationType.EGG_HATCH);
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.NEW_SCRAPBOOK:
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.HAPPY_HOUR:
                if (val)
                    LocalNotificationsPlugin.EnableNotification(NotificationType.HAPPY_HOUR);
                else
                    LocalNotificationsPlugin.DisableNotification(NotificationType.HAPPY_HOUR);
                break;
        }
        this.light.SetActive(val);
    }

    private void SetAllSliderValues(float val)
    {
        if (this.PNS == null)
            this.PNS = transform.parent.GetComponent<PushNotificationSliders>();
        if (this.PNS.SliderList.Count > 0)
        {
            // Loops to pushList's count while indexing SliderList, and the two match because
            // CreateSliders adds one slider per entry.
            for (int a = 0; a < this.PNS.pushList.Count; a++)
            {
                this.PNS.SliderList[a].slider.sliderValue = val;
            }
        }
    }

    private void InitializeAllSliders()
    {
        if (this.PNS == null)
            this.PNS = transform.parent.GetComponent<PushNotificationSliders>();
        if (this.PNS.SliderList.Count > 0)
        {
            for (int a = 0; a < this.PNS.pushList.Count; a++)
            {
                // Sets 1 when the plugin reports the slider's notification type enabled, else 0.
                this.PNS.SliderList[a].slider.sliderValue =  LocalNotificationsPlugin.IsNotificationEnabled(this.GetTypeOfSlider(this.PNS.SliderList[a])) ? 1 : 0;
            }
        }
    }

    private NotificationType GetTypeOfSlider(UIPushSlider theSlider)
    {
        // Types without a case fall back to BONUS_CREDITS.
        NotificationType getNotificationType = NotificationType.BONUS_CREDITS;
        switch (theSlider.type)
        {
            case PushNotificationSliders.UI_PUSH_TYPE.ALL:
                getNotificationType = NotificationType.ALL;
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.BONUS_CREDITS:
                getNotificationType = NotificationType.BONUS_CREDITS;
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.BRIBE_CYCLE:
                getNotificationType = NotificationType.BRIBE_CYCLE;
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.COUPON_EXPIRATION:
                getNotificationType = NotificationType.COUPON_EXPIRATION;
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.EGG_HATCH:
                getNotificationType = NotificationType.EGG_HATCH;
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.NEW_SCRAPBOOK:
                getNotificationType = NotificationType.NEW_SCRAPBOOK;
                break;
            case PushNotificationSliders.UI_PUSH_TYPE.HAPPY_HOUR:
                getNotificationType = NotificationType.HAPPY_HOUR;
                break;
        }
        return getNotificationType;
    }
}
