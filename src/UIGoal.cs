/*
 * Displays one daily goal selected by goalIndex, either as a plain label or as a styled button,
 * with a checkbox shown once the goal is completed. Awake caches the goals window and the button
 * component, and OnEnable refreshes from DailyGoalsManager each time the item appears. Clicking
 * the button hides the goals window and dispatches the goal's identifier back to
 * DailyGoalsManager.
 */
using UnityEngine;


public class UIGoal : MonoBehaviour
{
    public GameObject checkbox;
    public UILabel description;
    public TweenScale checkBoxTween;
    public int goalIndex;
    private string identifier;
    private DailyGoalsWindow dailyGoalWindow;
    
    private enum SocialNetwork {
        DEFAULT,
        FACEBOOK,
        TWITTER
    }

    public GameObject goalButton;
    public UILabel buttonDescription;
    public UISprite background;
    public UITexture logo;

    private UIButton uiGoalButton;


    private void Awake()
    {
        dailyGoalWindow = ConnectionlessPopupManager.GetWindow<DailyGoalsWindow>();
        
        uiGoalButton = goalButton.GetComponent<UIButton>();
    }

    void OnEnable()
    {
        UpdateItem();
    }

   
    

    /// <summary>
    /// Completed goals always fall to the label branch, even if they have a button type. The
    /// identifier is stored here, so goalButtonClick dispatches the goal from the most recent
    /// refresh.
    /// </summary>
    public void UpdateItem()
    {
        GoalInfo goalInfo = DailyGoalsManager.Instance.getCurrentGoalInfo(goalIndex);
        identifier = goalInfo.identifier;

        if (goalInfo.uiType == GoalUIType.LabelOnly || goalInfo.completed)
        {
            if (goalButton != null)
            {
                NGUITools.SetActive(goalButton, false);
            }
            if (logo != null)
            {
                NGUITools.SetActive(logo.gameObject, false);
            }

            if (buttonDescription != null)
            {
                NGUITools.SetActive(buttonDescription.gameObject, false);
            }

            description.text = goalInfo.description;
            NGUITools.SetActive(description.gameObject, true);
        }
        else
        {
            // Any button type other than Facebook or Twitter gets the default style.
            buttonDescription.text = goalInfo.description;
            if (goalInfo.uiType == GoalUIType.FacebookButton)
            {
                buttonUI(SocialNetwork.FACEBOOK);
            }
            else if (goalInfo.uiType == GoalUIType.TwitterButton)
            {
                buttonUI(SocialNetwork.TWITTER);
            }
            else
            {
                buttonUI();
            }
        }

        ShowCheckBox(goalInfo.completed);

    }
    
    
    void showAnimation() {
        checkBoxTween.Reset(); checkBoxTween.Play(true);
    }


    void ShowCheckBox(bool isActive)
    {
        NGUITools.SetActive(checkbox, isActive);
    }

    /// <summary>
    /// The goals window is hidden before the action is dispatched, so whatever the action opens is
    /// not left behind that window.
    /// </summary>
    void goalButtonClick()
    {
        Debug.Log("GB: identifier: " + identifier);
        NGUITools.SetActive(dailyGoalWindow.gameObject, false);
        DailyGoalsManager.Instance.DispatchAction(identifier);
    }
    /// <summary>
    /// Every enum value has its own branch, so the initial values are always replaced. Only Twitter
    /// shows the logo and moves the button text to make room for it.
    /// </summary>
    void buttonUI(SocialNetwork socialNetwork = SocialNetwork.DEFAULT)
    {
        Color32 buttonColorNormal = new Color32(0xDE, 0xDE, 0xDE, 0xFF);
        Color32 buttonHoverColor = new Color32(0xDE, 0xDE, 0xDE, 0xFF);
        Color32 textColor = new Color32(0xDE, 0xDE, 0xDE, 0xFF);
        bool showLogo = false;
        
        if (socialNetwork == SocialNetwork.DEFAULT)
        {
            buttonColorNormal = new Color32(0xDE, 0xDE, 0xDE, 0xFF);
            buttonHoverColor = new Color32(0xF0, 0xF0, 0xF0, 0xFF);
            textColor = new Color32(0x33, 0x33, 0x33, 0xFF);
            showLogo = false;
        }

        if (socialNetwork == SocialNetwork.TWITTER)
        {
            buttonColorNormal = new Color32(0xDE, 0xDE, 0xDE, 0xFF);
            buttonHoverColor = new Color32(0xF0, 0xF0, 0xF0, 0xFF);
            textColor = new Color32(0x33, 0x33, 0x33, 0xFF);
            buttonDescription.gameObject.transform.localPosition = new Vector3(-1, -6, -10);
            showLogo = true;
        }

        if (socialNetwork == SocialNetwork.FACEBOOK)
        {
            buttonColorNormal = new Color32(0x50, 0x7C, 0xD2, 0xFF);
            buttonHoverColor = new Color32(0x3a, 0x7D, 0xe1, 0xFF);
            textColor = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
            showLogo = false;
        }
        setButtonColors(buttonColorNormal, buttonHoverColor, textColor, showLogo);
    }

    /// <summary>
    /// Applies the colours and then switches the item into button mode: the plain description is
    /// hidden and the button and its label are shown, which reverses the label branch of
    /// UpdateItem.
    /// </summary>
    void setButtonColors(Color32 buttonColor, Color32 hightlightColor, Color32 textColor, bool showLogo = false)
    {
        //background colors
        if (background != null)
        {
            background.color = buttonColor;
        }
        if (goalButton != null)
        {
            uiGoalButton.hover = hightlightColor;
            uiGoalButton.pressed = hightlightColor;
        }

        //text color
        if (buttonDescription != null)
        {
            buttonDescription.color = textColor;
        }


        //twitter logo
        if (logo != null)
        {
            NGUITools.SetActive(logo.gameObject, showLogo);
        }


        //just in case
        if (description != null)
        {
            NGUITools.SetActive(description.gameObject, false);
        }
        if (goalButton != null)
        {
            NGUITools.SetActive(goalButton, true);
        }
        if (buttonDescription != null)
        {
            NGUITools.SetActive(buttonDescription.gameObject, true);
        }
    }
}
