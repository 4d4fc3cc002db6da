/*
 * Declares an empty MonoBehaviour for an offer window; it adds no behavior.
 */
using UnityEngine;

public class GeneralOfferWindow : MonoBehaviour {}
