/// <summary>
/// The kinds of level point that Test places.
/// </summary>
public enum PointType
{
    Free, Hide, Top, BombBreak, PlayerPos, Medical
}
