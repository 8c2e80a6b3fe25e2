/// <summary>
/// Holds the player's state, Idle or Clear, which starts at Idle.
/// </summary>
public class Player : EventSingleton<Player>
{
    public enum PlayerState { Idle, Clear }

    public PlayerState m_currentState = PlayerState.Idle;
}
