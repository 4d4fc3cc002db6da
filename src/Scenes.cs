/// <summary>
/// The scenes of the slots game by the names they are loaded under.
/// </summary>
public enum Scenes
{
	MainMenu,
	SlotsGame,
	MiniGame_Stairway
}
