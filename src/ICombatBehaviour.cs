/// <summary>
/// A droid's combat state. It extends IState so StateMaster registers it with the other states.
/// </summary>
public interface ICombatBehaviour : IState
{
}
