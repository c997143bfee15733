/// <summary>
/// The ad scenes the game asks for by number.
/// </summary>
public enum SceneTypes
{
	PauseGame = 2,
	LevelEnd = 3
}
