/*
 * Fills a UIPopupList with the machine's symbol names in sorted order and lets callers read or set
 * the selection and route change events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
public class SetPopupListChoicesToAvailableSymbols : MonoBehaviour
{
    private UIPopupList popup;

    private void Awake()
    {
        this.popup = base.GetComponent<UIPopupList>();
    }

    private void Start()
    {
        // Sorts a copy, so the machine's own collection keeps its order.
        List<string> list = new List<string>(SlotsEngine.Instance.machine.allSymbols);
        list.Sort();
        this.popup.items = list;
    }

    public string GetSymbol()
    {
        return this.popup.selection;
    }

    public void SetSymbol(string symbolToSet)
    {
        this.popup.selection = symbolToSet;
    }

    public void Setup(GameObject parent)
    {
        // The popup sends the OnPopupChanged message to parent when its selection changes.
        this.popup.eventReceiver = parent;
        this.popup.functionName = "OnPopupChanged";
    }
}
