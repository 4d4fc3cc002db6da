using UnityEngine;

[RequireComponent(typeof(FadeOutWhenTriggered))]
public class OutOfCreditsMessage : MonoBehaviour
{
    public UILabel header;
    public float timeToShowWindow = 4.2f;
    public float timeToDisableSelf = 4.3f;

    bool reset = false;
    public bool isInStore = false;
    public bool showStore = true;

    private FadeOutWhenTriggered fadeOutWhenTriggered;

    private bool isQuitting = false;

	void Awake ()
	{
        fadeOutWhenTriggered = this.GetComponent<FadeOutWhenTriggered>();
        Setup(string.Empty);
	}

    public void Setup(string messageKey)
    {
        if (string.IsNullOrEmpty(messageKey))
        {
            messageKey = "out_of_credits";
        }
        this.header.text = Localization.Localize(messageKey);
    }

    private void Update()
    {
        if (!reset)
        {
            Reset();
        }
    }

    private void DisableSelf ()
    {
        this.fadeOutWhenTriggered.FadeOut();
        this.reset = false;
    }

    void OnDisable()
    {        
        reset = false;
        if (isQuitting)
        {
            CancelInvoke();
        }
        else
        {
            header.text = Localization.Localize("out_of_credits");
        }
    }

    void OnApplicationQuit()
    {
        isQuitting = true;
    }

    void Reset()
    {
        CancelInvoke();
        this.reset = true;

        if (OOCFlow.Showing)
        {
            // This will show the Store if it managed to gather any Store-pertinent prompts after this window appears.
            ConnectionlessPopupManager.EnableWindow<StoreQueuePlaceHolder>(OOCFlow.priority_StoreQueuePlaceHolder);
        }
        
        // Hide this window; The activation of StoreQueuePlaceholder will not happen if 
        // a Show Priority manages to follow up this window with at least one prompt,
        // like a limited offer or player retention experiment.
        Invoke("DisableSelf", this.timeToDisableSelf);

    }

        
}
