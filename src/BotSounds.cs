/// <summary>
/// Kinds of bot sound: attacking, being hit and dying.
/// </summary>
public enum BotSounds { Attack, GetHit, Death }
