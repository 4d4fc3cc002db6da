/*
 * Empty component; it defines no members or behaviour.
 */
using UnityEngine;

public class ButtonLevelLoaderDebuggerCheat : MonoBehaviour {
}
