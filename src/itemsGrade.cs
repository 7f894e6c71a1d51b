/// <summary>
/// Item grade, read by GradeGenerator to roll loot.
/// </summary>
public enum itemsGrade { Map, Low, Normal, Rare }
