/*
 * Holds one inspector-assigned midpoint Transform; the component has no logic.
 */
using UnityEngine;

public class FreeSpinFlyingStarsPanel : MonoBehaviour
{
    public Transform flyingStarMidPoint;
}
