/// <summary>
/// How a bot treats the player; a hit turns Calm into Aggressive and Weak into Flee.
/// </summary>
public enum BotAggressiveness { Aggressive, Calm, Weak, Flee }
