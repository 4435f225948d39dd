/// <summary>
/// Three power-ups followed by end; the store has three powerUp sprites.
/// </summary>
public enum PowerUps { IncreasedMovementSpeed, DoubleJump, Dash, end }
