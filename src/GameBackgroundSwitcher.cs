/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;
using com.ether.extension;

public class GameBackgroundSwitcher : MonoBehaviour {
	

}
