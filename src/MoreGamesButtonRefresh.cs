/*
 * Triggers a more-games bonus recount whenever this object is clicked.
 */
using UnityEngine;

public class MoreGamesButtonRefresh : MonoBehaviour
{
	void OnClick()
	{
		MoreGamesBonusManager.Instance.OpportuneRefresh();
	}
}
