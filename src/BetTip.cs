/*
 * An empty component; attaching it only marks a GameObject with this type.
 */
using UnityEngine;

public class BetTip : MonoBehaviour
{
}
