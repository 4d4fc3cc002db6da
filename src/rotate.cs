using UnityEngine;

/// <summary>
/// Spins about local Z at rotateSpeed degrees per second, independent of frame rate.
/// </summary>
public class rotate : MonoBehaviour {

    public float rotateSpeed = 1;

    void Update()
    {
        this.transform.Rotate(0, 0, 1 * Time.deltaTime * rotateSpeed);
    }

}
