/*
 * Paints every listed widget with the colour LevelManager returns for a machine, looked up by name
 * or by number.
 */
using UnityEngine;

public class SetColorToMachine : MonoBehaviour {
	public UIWidget[] widget;
	
	public void SetColor(string machineName) {
		Color color = LevelManager.getMachineColor(machineName);
		foreach(UIWidget w in widget) {
			w.color = color;
		}
	}
	
	public void SetColor(int machineNumber) {
		Color color = LevelManager.getMachineColor(machineNumber);
		foreach(UIWidget w in widget) {
			w.color = color;
		}
	}
}
