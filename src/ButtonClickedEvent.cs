/// <summary>
/// Lets other code subscribe to ButtonClicked, which RaiseClicked fires with empty arguments when
/// anyone is subscribed.
/// </summary>
public class ButtonClickedEvent : UnityEngine.MonoBehaviour
{
	public event System.EventHandler ButtonClicked;

	public void RaiseClicked()
	{
		var handler = this.ButtonClicked;
		if (null != handler)
		{
			handler(this, System.EventArgs.Empty);
		}
	}
}
