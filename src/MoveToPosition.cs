/*
 * Slides this object's local position between origin and destination with an NGUI TweenPosition,
 * and swaps the endpoints after each run so that activations alternate. Awake builds the tween and
 * registers for the ActivateAction notification. ActivateAction starts a run, and the tween's
 * finish callback ChangeWhenEnded loads the reverse leg. Each entry point first checks the layout
 * limit and, when it does not apply, snaps back to origin.
 */
using UnityEngine;

public class MoveToPosition : MonoBehaviour
{
    public Vector3 origin;
    public Vector3 destination;
    public float duration = 0.5f;
    public bool playFirst = false;
    public bool forLandscape = false;
    public bool forPortrait = false;


    AnimationOrTween.Direction direction = AnimationOrTween.Direction.Forward;
    TweenPosition selfTPCompo;

    void Awake()
    {
        // The limit only applies when exactly one of forLandscape and forPortrait is set; with
        // both or neither, every layout passes.
        if ((!forPortrait && forLandscape && UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait)
           || (!forLandscape && forPortrait && UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape))
        {
            return;
        }
        // Setup and observer registration happen only when no TweenPosition exists yet, and the
        // tween starts disabled so nothing moves before the first activation.
        if (base.gameObject.GetComponent<TweenPosition>() == null)
        {
            selfTPCompo = base.gameObject.AddComponent<TweenPosition>();
            selfTPCompo.from = origin;
            selfTPCompo.to = destination;
            selfTPCompo.enabled = false;
            selfTPCompo.callWhenFinished = "ChangeWhenEnded";
            selfTPCompo.eventReceiver = this.gameObject;
            selfTPCompo.duration = duration;
            NotificationCenter.DefaultCenter.AddObserver(this, "ActivateAction");
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    public void ActivateAction()
    {
        if ((!forPortrait && forLandscape && UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait)
           || (!forLandscape && forPortrait && UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape))
        {
            this.ResetToDefault();
            return;
        }
        if (selfTPCompo == null)
        {
            return;
        }
        selfTPCompo.enabled = true;
        // Starting from false, the first run goes origin to destination and sets playFirst to
        // true, so ChangeWhenEnded then loads destination to origin.
        playFirst = !playFirst;
    }

    public void ChangeWhenEnded()
    {
        if ((!forPortrait && forLandscape && UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait)
           || (!forLandscape && forPortrait && UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape))
        {
            this.ResetToDefault();
            return;
        }
        if (selfTPCompo == null)
        {
            return;
        }
        direction = direction == AnimationOrTween.Direction.Forward ? direction = AnimationOrTween.Direction.Reverse : direction = AnimationOrTween.Direction.Forward;
        selfTPCompo.enabled = false;
        if (!playFirst)
        {
            selfTPCompo.from = origin;
            selfTPCompo.to = destination;
        }
        else
        {
            selfTPCompo.from = destination;
            selfTPCompo.to = origin;
        }
        // Reset rewinds the disabled tween so the next enable plays the swapped leg from its
        // start.
        selfTPCompo.Reset();
    }

    public void ToNextPosition()
    {
        // Exact Vector3 equality means calls made mid-slide do nothing, and at destination a call
        // only resets a landscape-only element on a portrait screen.
        if (this.transform.localPosition == origin)
        {
            this.ActivateAction();
        }
        else if (this.transform.localPosition == destination && (!forPortrait && forLandscape && UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait))
        {
            this.ResetToDefault();
        }
    }

    public void ResetToDefault()
    {
        this.transform.localPosition = origin;
        direction = AnimationOrTween.Direction.Forward;
        if (selfTPCompo != null)
        {
            selfTPCompo.enabled = false;
            selfTPCompo.from = origin;
            selfTPCompo.to = destination;
            selfTPCompo.Reset();
        }
        playFirst = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
