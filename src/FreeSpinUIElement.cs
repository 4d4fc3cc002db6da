/*
 * On enable, hides its own object unless the current machine type is in the list; the list
 * defaults to ReelsOne only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FreeSpinUIElement : MonoBehaviour
{
    [Header("Show this element if machine type(s):")]
    public List<SlotMachine.MachineType> machineType = new List<SlotMachine.MachineType>
	{
		SlotMachine.MachineType.ReelsOne
	};

    public void OnEnable()
    {
        if (!this.machineType.Contains(SlotsEngine.Instance.machine.type))
        {
            NGUITools.SetActiveSelf(base.gameObject, false);
        }
    }
}
