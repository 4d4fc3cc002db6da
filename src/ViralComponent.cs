using UnityEngine;
using pririto.net;

/// <summary>
/// Once the server has answered, fetches the game's viral image (App.Config.twitterViralImage) from
/// it and keeps it, so that the tweet goal can share it (BlackjackGoalSet.TwitterPathToImage).
/// </summary>
public class ViralComponent : AppComponent
{
	public const string VIRAL_IMAGE = "viral_twitter.png";

	private ImageRequest request;

	public ViralComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "ViralComponent";
	}

	public override void onInitialServerUpdate()
	{
		string url = App.Config.GetServerURL() + App.Config.twitterViralImage + "&v=" + System.DateTime.UtcNow.Ticks.ToString();
		request = new ImageRequest(url, VIRAL_IMAGE, OnImageLoaded, true, false, true);
	}

	private void OnImageLoaded(string localId, Texture2D image)
	{
		if (image != null)
		{
			BlackjackGoalSet.TwitterPathToImage = request.PathToDownloadedImage;
			Log("viral image kept at " + request.PathToDownloadedImage);
		}
	}
}
