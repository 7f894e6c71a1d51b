/// <summary>
/// Kind of bot; the first value is the plain default type (idles instead of walking).
/// </summary>
public enum BotType { Default, Fish }
