/// <summary>
/// The device's loading dialog, shown from launch until the game hides it once its first screen is
/// up. The device side is not present on this platform; the dialog's state is kept.
/// </summary>
public class LoadingDialogPlugin
{
	public static bool showing = true;

	public static void hide()
	{
		showing = false;
	}
}
