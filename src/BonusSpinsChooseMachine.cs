/*
 * Fills the label with the localized choose-a-machine format, inserting 10 between colour tags, on
 * each enable and on each localization change.
 */
using UnityEngine;

public class BonusSpinsChooseMachine : MonoSingleton<BonusSpinsChooseMachine>
{
	public UILabel chooseAMachine;

	private void OnEnable()
	{
		OnLocalize();
	}

	private void OnLocalize()
	{
		chooseAMachine.text = string.Format("[ffffff]" + Localization.Localize("choose_a_machine") + "[-]", "[-]" + 10 + "[ffffff]");
	}
}
