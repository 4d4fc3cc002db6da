/*
 * Plays a one-shot coin effect each time the object is enabled: it emits one particle from the
 * burst, then flies the object along a spline and fades it with the alpha tween when the flight
 * ends. The spline is built once in Awake from the world positions of the path points. Disabling
 * snaps the object back to the second captured point and resets all three tweens, so the next
 * enable replays from the same state.
 */
using UnityEngine;

public class CoinStarEffect : MonoBehaviour
{
    public TweenScale tweenScale1;
    public TweenScale tweenScale2;
    public TweenAlpha tweenAlpha;
    public ParticleSystem burst;
    public GameObject moveObject;

    public Transform[] pathPoints;
    public GoEaseType easeType;
    public float time = 1f;
    public float delay;

    private Vector3[] targets;
    private GoTweenConfig flyConfig;
    private GoSpline path;

    private void Awake()
    {
        ConvertPath();
    }

    private void OnEnable()
    {
        DoEffect();
    }

    private void OnDisable()
    {
        // Index 1 needs at least two path points; this is the spot the object returns to between
        // plays.
        transform.position = targets[1];
        tweenAlpha.Reset();
        tweenAlpha.enabled = false;
        tweenScale1.Reset();
        tweenScale1.enabled = true;
        tweenScale2.Reset();
        tweenScale2.enabled = true;
    }

    private void ConvertPath()
    {
        // Positions are captured once, so moving a path point after Awake does not change the
        // flight.
        targets = new Vector3[pathPoints.Length];
        for (int i = 0; i < pathPoints.Length; i++)
        {
            targets[i] = pathPoints[i].position;
        }
        path = new GoSpline(targets);
    }

    public void DoEffect()
    {
        burst.Emit(1);
        // The config is built on the first play and reused, so later changes to easeType or delay
        // are not picked up.
        if (flyConfig == null)
        {
            flyConfig = new GoTweenConfig()
                .positionPath(path)
                .setEaseType(easeType)
                .setDelay(delay)
                .onComplete(completeHandle =>
                {
                    TweenComplete();
                });
        }
        Go.to(transform, time, flyConfig);
    }

    public void TweenComplete()
    {
        tweenAlpha.Play(true);
    }

    private void ShutOff()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
