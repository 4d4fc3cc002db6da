/*
 * Declares an empty MonoBehaviour for a purchase window; it adds no behavior.
 */
using UnityEngine;

public class GeneralPurchaseWindow : MonoBehaviour {}
