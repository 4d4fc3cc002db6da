/*
 * Wraps a CollapsableSection for generated debug UI. It lets the section's banner sprites be
 * tinted and re-lays out its contents table whenever a child is added.
 */
using UnityEngine;

[RequireComponent (typeof (CollapsableSection))]
public class ScriptedCollapsibleSection : ScriptedUI
{
	private CollapsableSection collapsableSection;
	public UILabel SectionLabel;

	[SerializeField]
	protected UISprite[] spritesToColor;
	
	public CollapsableSection CollapsableSection
	{
		get
		{
			if(null == collapsableSection)
			{
				collapsableSection = GetComponent<CollapsableSection>();
			}
			return collapsableSection;
		}
	}
	
	public void SetBannerColor(Color color)
	{
		for( int i = 0; i < spritesToColor.Length; i++ )
		{
			spritesToColor[i].color = color;
		}
	}
	
	protected override void OnUIAdded()
	{
		// The contents table is repositioned before the base hook runs, so the new child gets its
		// place.
		CollapsableSection.contentsTable.Reposition();
		base.OnUIAdded();
	}
}
