/// <summary>
/// Where a clothes item is worn; one piece per slot.
/// </summary>
public enum Slot { head, body, hand, lags, steps, bag }
