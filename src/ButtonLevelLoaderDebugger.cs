/*
 * Debug overlay placed as a child of a level-select button. On start it registers with the parent
 * ButtonLevelLoader, tints its background from the machine colour and shows the level name. Each
 * frame it rewrites an extra-info line with download status, release date and lock state. The main
 * debug text is pushed in through UpdateDebugInfo or pulled from the button through refreshLog.
 */
using UnityEngine;

public class ButtonLevelLoaderDebugger : MonoBehaviour 
{
	[SerializeField] private UILabel TitleLabel;
	[SerializeField] private UILabel DebugLabel;
	[SerializeField] private ButtonLevelLoader buttonLevelLoader;
	[SerializeField] private UIWidget BG;
	[SerializeField] private UILabel extraInfoLabel;
	
	// Use this for initialization
	void Start () 
	{
		buttonLevelLoader = transform.parent.gameObject.GetComponent<ButtonLevelLoader>();
		if(buttonLevelLoader)
		{
			buttonLevelLoader.AttachToButtonDebugger(this);
			
			// Set the BG color to the color of the machine, a bit darker
			
			BG.color = new Color( buttonLevelLoader.levelDef.background.r * 0.5f, buttonLevelLoader.levelDef.background.g * 0.5f, buttonLevelLoader.levelDef.background.b * 0.5f, 0.8f );
			
			TitleLabel.text = buttonLevelLoader.levelDef.levelName;
		}
		else
		{
			Debug.LogError("Did not attach to a buttonLevelLoader", this.gameObject);
		}
	}
	
	public void Update()
	{
		string str = string.Empty;
		
		if( buttonLevelLoader)
		{
			if(buttonLevelLoader.levelDef.downloadOnly)
			{
				if(buttonLevelLoader.levelDef.isPlaceHolder)
				{
					str += "DLC: …  ";
				}
				else
				{
					str += "DLC: ✓  ";	
				}
			}
			
			str += buttonLevelLoader.levelDef.releaseDate;
			
			str += "\n" + ( buttonLevelLoader.locked ? "Locked" : string.Empty );
			
		}
		
		extraInfoLabel.text = str;
	}
	
	public void UpdateDebugInfo(string txt)
	{
		DebugLabel.text = txt;	
	}
	
	public void refreshLog()
	{
		if(buttonLevelLoader)
		{
			DebugLabel.text = buttonLevelLoader.GetDebugLog();
		}
	}
}
