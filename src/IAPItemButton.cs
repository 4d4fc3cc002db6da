/*
 * Declares an empty MonoBehaviour for an in-app purchase button; it adds no behavior.
 */
using UnityEngine;

public class IAPItemButton : MonoBehaviour {}
