/*
 * Empty Unity component for StoreKit events; it defines no handlers.
 */
using UnityEngine;
using Prime31;


public class StoreKitEventListener : MonoBehaviour
{
}
