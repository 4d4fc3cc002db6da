/*
 * Exposes one inspector-assigned UILabel field; the component has no behaviour.
 */
using UnityEngine;

public class FreeSpinStartBar : MonoBehaviour
{
    public UILabel spinsStartLabel;
}
