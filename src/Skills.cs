/// <summary>
/// The player's skills, each levelled by SkillController.
/// </summary>
public enum Skills { Squirrel, Building, Crafting, Clothier, Gunsmith, Cooking }
