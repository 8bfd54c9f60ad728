/// <summary>
/// Input state of the Reto 1 board: waiting for a press, a tile selected, or a swap playing.
/// </summary>
public enum GameState
{
    None,
    SelectionStarted,
    Animating
}
