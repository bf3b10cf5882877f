/// <summary>
/// Declares the attack and action callbacks that game objects can implement.
/// </summary>
public interface IAttackable
{
    void OnAttack();
}

public interface IActionable
{
    void OnAction();
}
