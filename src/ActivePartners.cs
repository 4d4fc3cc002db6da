/*
 * Mirrors this component's enabled state onto every listed partner object, activating them on
 * enable and deactivating them on disable, skipping null slots.
 */
using UnityEngine;

public class ActivePartners : MonoBehaviour
{
	public GameObject[] partners = new GameObject[0];
	
	void OnEnable()
	{
		ActivatePartners(true);
	}
	
	void OnDisable()
	{
		ActivatePartners(false);
	}
	
	void ActivatePartners(bool isActive)
	{
		if (partners.Length > 0)
		{
			for(int i = 0; i < partners.Length; ++i)
			{
				if(partners[i] != null)
				{
					partners[i].SetActive(isActive);
				}
			}
		}
	}
}
