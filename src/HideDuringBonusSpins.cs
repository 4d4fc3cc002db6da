/*
 * A MonoBehaviour with no members, so attaching it adds no runtime behaviour.
 */
using UnityEngine;

public class HideDuringBonusSpins : MonoBehaviour
{
}
