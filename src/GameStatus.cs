/// <summary>
/// State of a run. StartGame is the default, so TofuScript launches the first run with a jump.
/// </summary>
public enum GameStatus
{
    GameStatusStartGame,
    GameStatusRun,
    GameStatusPause,
    GameStatusStop
}
