/// <summary>
/// Bot behaviour state; its int value is the Animator's "State" parameter.
/// </summary>
public enum BotState { Idle, Walk, Run, Attack, Death }
