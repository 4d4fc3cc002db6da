using pririto.storage;
using pririto.plugins;

/// <summary>
/// Applies the server's update-prompt knob whenever the server's data arrives, first or later, so
/// that players on an old version are asked to update.
/// </summary>
public class UpdatePromptComponent : AppComponent
{
	public UpdatePromptComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "UpdatePromptComponent";
	}

	public override void onInitialServerUpdate()
	{
		UpdatePrompt.Init(App.Storage.getKnobs().getUpdatePromptConfiguration());
	}

	public override void onServerUpdate()
	{
		UpdatePrompt.Init(App.Storage.getKnobs().getUpdatePromptConfiguration());
	}
}
