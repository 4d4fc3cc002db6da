/*
 * Empty StoreKit GUI component deriving from MonoBehaviourGUI; no members.
 */
using UnityEngine;
using Prime31;


public class StoreKitGUIManager : MonoBehaviourGUI
{
}
