/// <summary>
/// What the tofu is doing; as a power-up state, Run (the default) means none is active.
/// </summary>
public enum TofuAction
{
    TofuActionRun,
    TofuActionJump,
    TofuActionAttract,
    TofuActionProtect,
    TofuActionRush
}
