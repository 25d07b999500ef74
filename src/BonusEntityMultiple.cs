/// <summary>
/// A GameEntity subclass that adds no members of its own.
/// </summary>
public class BonusEntityMultiple : GameEntity {
}
