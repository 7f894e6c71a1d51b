/// <summary>
/// Whether the game runs or is paused (GameController.SetPause).
/// </summary>
public enum GameState { Play, Pause }
