/// <summary>
/// Recipe group; a craft station opens its own group besides the basic recipes.
/// </summary>
public enum RecipeList { None, Basic, Buildings, Clothes, Weapons, Cook, Chemistry }
