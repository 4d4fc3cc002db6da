/*
 * Base class for the scripted debug panel. Each Generate method creates a Resources prefab or a
 * new grid under a parent transform and configures it, and most then call the virtual OnUIAdded so
 * that grids, tables and sections can lay themselves out again. The parent defaults to UIParent,
 * which falls back to this object's own transform. Prefabs are loaded lazily and kept in static
 * fields shared by all instances.
 */
using UnityEngine;
using System.Collections.Generic;
using com.ether.extension;

public class ScriptedUI : MonoBehaviour
{
	/// <summary>
	/// Where generated UI goes when no parent is passed. If left empty, this object's transform is
	/// used.
	/// </summary>
	[SerializeField]
	private Transform uiParent;
	
	/// <summary>
	/// Added to the local position of buttons, sections, labels and checkboxes, but not of grids,
	/// tables, HUDs or sprites.
	/// </summary>
	[SerializeField]
	private Vector3 localTransformOffset;
	
	private static GameObject _collapsibleSectionPrefab = null;
	/// <summary>
	/// Loaded from Resources on first use, and later calls reuse the same prefab.
	/// </summary>
	private static GameObject CollapsibleSectionPrefab
	{
		get
		{
			if(null == _collapsibleSectionPrefab)
			{
				_collapsibleSectionPrefab = Resources.Load("Prefabs/DebugTweakPanel/scripted/prefabs/ScriptedCollapsibleSection", typeof(GameObject)) as GameObject;
			}
			return _collapsibleSectionPrefab;
		}
	}
	
	private static GameObject _DefaultLabelPrefab = null;
	private static GameObject DefaultLabelPrefab
	{
		get
		{
			if(null == _DefaultLabelPrefab)
			{
				_DefaultLabelPrefab = Resources.Load("Prefabs/DebugTweakPanel/scripted/prefabs/ScriptedLabel_Default", typeof(GameObject)) as GameObject;
			}
			return _DefaultLabelPrefab;
		}
	}
	
	private static GameObject _CheckboxPrefab = null;
	private static GameObject CheckboxPrefab
	{
		get
		{
			if(null == _CheckboxPrefab)
			{
				_CheckboxPrefab = Resources.Load("Prefabs/DebugTweakPanel/scripted/prefabs/ScriptedCheckbox", typeof(GameObject)) as GameObject;
			}
			return _CheckboxPrefab;
		}
	}
	
	private static GameObject _FloatingHudPrefab = null;
	private static GameObject FloatingHudPrefab
	{
		get
		{
			if(null == _FloatingHudPrefab)
			{
				_FloatingHudPrefab = Resources.Load("Prefabs/DebugTweakPanel/scripted/prefabs/ScriptedFloatingHUD", typeof(GameObject)) as GameObject;
			}
			return _FloatingHudPrefab;
		}
	}
	
	// Kind of a cache
	private static Dictionary<string, GameObject> LoadedSpritePrefabs = new Dictionary<string, GameObject>();

	
	#region Extendable UI Component Creation
	/// <summary>
	/// Builds a button from the DebugButton prefab, which is loaded on every call. It uses the
	/// first label, sprite and box collider found among the children, inactive ones included.
	/// </summary>
	public GameObject GenerateButton(string labelText, Color buttonColor, float sizeX = 0.0f, float sizeY = 80.0f, float posX = 0.0f, float posY = 0.0f, Transform parentXfm = null, string append = "")
	{
		if( parentXfm == null )
			parentXfm = UIParent;
		
		GameObject buttonPrefab = Resources.Load("Prefabs/DebugTweakPanel/scripted/prefabs/DebugButton", typeof(GameObject)) as GameObject;
		GameObject go = NGUITools.AddChild(parentXfm.gameObject, buttonPrefab);
		
		Component[] comp = go.GetComponentsInChildren(typeof(UILabel),true);
		UILabel label = (UILabel)comp[0];
		label.text = labelText;
		
		Component[] spriteComp = go.GetComponentsInChildren(typeof(UISprite),true);
		UISprite sprite = (UISprite)spriteComp[0];
		sprite.color = buttonColor;
		
		Component[] colliderComp = go.GetComponentsInChildren(typeof(BoxCollider),true);
		
		BoxCollider buttonCollider = (BoxCollider)colliderComp[0];
		
		NGUITools.SetLayer(go.gameObject, parentXfm.gameObject.layer);
		
		// if sizeX parameter is zero or negitave, resize button based on label text
		if(sizeX <= 0)
		{
			// A label with a relative width of 4 gives a 200-wide button.
			sizeX = label.relativeSize.x * 50.0f;
		}
		
		// Limit width
		if(sizeX > 600)
		{
			// Widths above 600 are clamped, and the label wraps at 550 so it stays inside.
			sizeX = 600;
			label.lineWidth = 550;
		}
		
		// The sprite scale and collider size are kept equal so the clickable area matches what is
		// drawn.
		sprite.transform.localScale = new Vector3(sizeX, sizeY, 1);
		buttonCollider.size = new Vector2(sizeX, sizeY);
		
		sprite.transform.localPosition = new Vector3(posX, posY, sprite.transform.localPosition.z);
		
		buttonCollider.transform.localPosition = new Vector3(posX, posY, buttonCollider.transform.localPosition.z);

		// Add local transform offset
		go.gameObject.transform.localPosition += localTransformOffset;
		// append keeps object names distinct when several buttons share a label.
		go.gameObject.name = "ScriptedButton_" + labelText + append;
		
		OnUIAdded();
		return go;
	}
	
	public ScriptedCollapsibleSection GenerateCollapsibleSection(Color bannerColor, string sectionName, Transform parentXfm = null)
	{
		if( parentXfm == null )
			parentXfm = UIParent;
		
		GameObject go = NGUITools.AddChild(parentXfm.gameObject, CollapsibleSectionPrefab);
		go.name = "ScriptedSection_" + sectionName;
		go.transform.localPosition += localTransformOffset;
		// Copies the parent's layer onto the section and all of its children.
		NGUITools.SetLayer(go, parentXfm.gameObject.layer);
		
		ScriptedCollapsibleSection dCollapsibleSection = go.GetComponent<ScriptedCollapsibleSection>();
		dCollapsibleSection.SectionLabel.text = sectionName;
		dCollapsibleSection.SetBannerColor(bannerColor);
		
		OnUIAdded();
		return dCollapsibleSection;
	}
	
	public ScriptedTable GenerateTable(int columns, UITable.Direction direction, float cellWidth, float cellHeight, bool sorted = false, bool hideInactive = true, bool keepWithinPanel = false, Transform parentXfm = null)
	{
		if( parentXfm == null )
			parentXfm = UIParent;
		
		// The table is a ScriptedGrid laid out horizontally and centered, with the given number of
		// columns per line and stretchable cells. A ScriptedTable on the same object forwards
		// added-child notifications to it.
		ScriptedGrid dGrid = NGUITools.AddChild<ScriptedGrid>(parentXfm.gameObject);
		dGrid.Grid.arrangement = UIGrid.Arrangement.Horizontal;
		dGrid.Grid.center = UIGrid.Center.Both;
		dGrid.Grid.maxPerLine = columns;
		
		dGrid.StretchableCells = true;
		
		dGrid.Grid.cellWidth = cellWidth;
		dGrid.Grid.cellHeight = cellHeight;
		
		dGrid.Grid.sorted = sorted;
		dGrid.Grid.hideInactive = hideInactive;
		
		ScriptedTable dTable = dGrid.gameObject.AddComponent<ScriptedTable>();
		dTable.DGrid = dGrid;
		
		OnUIAdded();
		return dTable;
	}
	
	/// <summary>
	/// Builds a grid like GenerateTable's, but with the caller's arrangement and centering, fixed
	/// cell sizes and no ScriptedTable.
	/// </summary>
	public ScriptedGrid GenerateGrid(UIGrid.Arrangement arrangement, UIGrid.Center center, int cellsPerLine, float cellWidth, float cellHeight, bool sorted = false, bool hideInactive = true, Transform parentXfm = null)
	{
		if( parentXfm == null )
			parentXfm = UIParent;
		
		ScriptedGrid dGrid = NGUITools.AddChild<ScriptedGrid>(parentXfm.gameObject);
		
		dGrid.Grid.arrangement = arrangement;
		dGrid.Grid.center = center;
		dGrid.Grid.maxPerLine = cellsPerLine;
		
		dGrid.Grid.cellWidth = cellWidth;
		dGrid.Grid.cellHeight = cellHeight;
		
		dGrid.Grid.sorted = sorted;
		dGrid.Grid.hideInactive = hideInactive;
		
		OnUIAdded();
		return dGrid;
	}
	
	public ScriptedLabel GenerateLabel(string text, int maxWidth = 0, int maxLines = 0, Transform parentXfm = null)
	{
		// 0 or anything above 600 becomes 600, while 300 stays 300.
		if(maxWidth == 0 || maxWidth > 600)
		{
			maxWidth = 600;
		}
		
		if( parentXfm == null )
			parentXfm = UIParent;
		
		GameObject go = NGUITools.AddChild(parentXfm.gameObject, DefaultLabelPrefab);
		// Spaces in the text become underscores in the object name.
		go.name = "ScriptedLabel_" + text.Replace(" ", "_");
		go.transform.localPosition += localTransformOffset;
		
		ScriptedLabel dLabel = go.GetComponent<ScriptedLabel>();
		dLabel.Label.text = text;
		dLabel.Label.lineWidth = maxWidth;
		dLabel.Label.maxLineCount =  maxLines;
		
		OnUIAdded();
		return dLabel;
	}
	
	public ScriptedCheckbox GenerateCheckbox(bool isChecked, bool optionCanBeNone = true, bool setRadioRoot = false, Transform parentXfm = null)
	{
		if( parentXfm == null )
			parentXfm = UIParent;
		
		GameObject go = NGUITools.AddChild(parentXfm.gameObject, CheckboxPrefab);
		go.transform.localPosition += localTransformOffset;
		
		ScriptedCheckbox dCheckbox = go.GetComponent<ScriptedCheckbox>();
		dCheckbox.Checkbox.startsChecked = isChecked;
		if(setRadioRoot)
			dCheckbox.Checkbox.radioButtonRoot = parentXfm;
		dCheckbox.Checkbox.optionCanBeNone = optionCanBeNone;
		
		OnUIAdded();
		return dCheckbox;
	}
	
	/// <summary>
	/// Creates the HUD without applying the offset or calling OnUIAdded.
	/// </summary>
	public ScriptedFloatingHud GenerateScriptedFloatingHud(string HudName="Scripted HUD", Transform parentXfm = null)
	{
		if( parentXfm == null )
			parentXfm = UIParent;
		
		GameObject go = NGUITools.AddChild(parentXfm.gameObject, FloatingHudPrefab);
		go.name = "ScriptedFloatingHUD_" + HudName;
		
		ScriptedFloatingHud dFloatingHud = go.GetComponent<ScriptedFloatingHud>();
		dFloatingHud.windowTitle.text = HudName;
		return dFloatingHud;
	}

	public ScriptedSprite GenerateSpace(float width, float height, Transform parentXfm = null)
	{
		Transform tempXfm = parentXfm;
		// A fully transparent sliced sprite that only takes up width by height. A zero size falls
		// back to the sprite's pixel size.
		return GenerateSprite (width, height, 1, 1, 1, 0, "Box_Blue", true, "Common_UI", tempXfm);
	}

	public ScriptedSprite GenerateSprite(float sizeX = 0.0f, float sizeY = 0.0f, float R = 1.0f, float G = 1.0f, float B = 1.0f, float A = 1.0f,
		string spriteName = "Box_Blue", bool isSliced = true, string atlasName = "Common_UI", Transform parentXfm = null)
	{
		// Cache prefabs
		string prefabString = "prefabs/DebugTweakPanel/scripted/prefabs/ScriptedSprite_" + atlasName;
		// Loaded prefabs are cached per atlas path in a static dictionary shared by all instances.
		GameObject spritePrefab;
		if(LoadedSpritePrefabs.ContainsKey(prefabString))
		{
			spritePrefab = LoadedSpritePrefabs[prefabString];
		}else
		{
			spritePrefab = Resources.Load(prefabString , typeof(GameObject)) as GameObject;
			LoadedSpritePrefabs.Add(prefabString, spritePrefab);
		}
		
		if( parentXfm == null )
			parentXfm = UIParent;
		
		GameObject go = NGUITools.AddChild(parentXfm.gameObject, spritePrefab);
		go.name = "ScriptedSprite_" + spriteName + "_" + atlasName;

		ScriptedSprite dSprite = go.GetComponent<ScriptedSprite>();
		
		dSprite.SpriteComponent.spriteName = spriteName;
		dSprite.SpriteComponent.type = isSliced ? UISprite.Type.Sliced : UISprite.Type.Simple;
		
		// If either size is zero, the sprite takes its natural pixel size instead.
		if(sizeX == 0.0f || sizeY == 0.0f)
		{
			dSprite.SpriteComponent.MakePixelPerfect();
		}else
		{
			dSprite.SpriteComponent.transform.localScale = new Vector3(sizeX, sizeY, 1);
		}
		
		dSprite.SpriteComponent.color = new Color(R,G,B,A);

		return dSprite;
	}
	#endregion
	
	#region [UI Management and Tools]
	
	/// <summary>
	/// Falls back to this object's transform. ScriptedTableOffset sets it to its inner table.
	/// </summary>
	protected Transform UIParent
	{
		get
		{
			if(uiParent == null) 
			{
				uiParent = transform;
			}
			return uiParent;
		}
		set
		{
			uiParent = value;
		}
	}
	 
	#endregion
	
	/// <summary>
	/// Called after a child is generated. It is empty here and overridden by grids, tables and
	/// sections.
	/// </summary>
	protected virtual void OnUIAdded()
	{
	}
}
