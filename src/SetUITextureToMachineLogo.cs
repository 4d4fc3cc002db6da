/*
 * Shows a machine logo on this object's UITexture, loaded from Resources. Each call gives the
 * texture a new material, copied from its current one or built from the Unlit/Transparent Colored
 * shader. The material created on the previous call is destroyed, so only one is kept.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class SetUITextureToMachineLogo : MonoBehaviour {
	public bool setToCurrentMachineOnAwake = false;
	
	private UITexture texture;
	private Material createdMaterial;
	
	void Awake () {
		this.texture = this.gameObject.GetComponent<UITexture>();
		if (!setToCurrentMachineOnAwake) {
			return;
		}
		
		if (LevelManager.CurrentLevel != null && LevelManager.currentLevelName != string.Empty) {
			this.SetLogoToMachine(LevelManager.currentLevelName);
		}
	}
	
	public void SetLogoToMachine(string machineName) {
		if (this.texture == null) {
			this.texture = this.gameObject.GetComponent<UITexture>();
		}
		
		loadTexture(machineName, this.texture);
	}
	
	private void loadTexture(string machineName, UITexture tex){
		if(tex == null) {
			Debug.LogError(machineName + " tex is null man");
		}
		
		string gameName = SlotsLiteConstants.getGame().ToString();
		// For example, game Alpha and machine Gold give atlas/Alpha/GameLogos/Gold.
		string path = "atlas/"+gameName+"/GameLogos/" + machineName;
		Texture temp = Resources.Load(path) as Texture;
		
		if(temp == null) {
			Debug.LogError("could not find: " + path);
		}
		
		Material material;
		if((tex.material == null)) {
			material = new Material(Shader.Find("Unlit/Transparent Colored"));
		} else {
			material = new Material(tex.material);
		}
		tex.material = material;
		// Only materials made by this component are destroyed; a material the texture had at the
		// start is copied but never destroyed.
		if (this.createdMaterial != null) {
			Destroy(this.createdMaterial);
		}
		this.createdMaterial = material;
		tex.mainTexture = temp;
		

	}
	
}
