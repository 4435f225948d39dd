/// <summary>
/// Six level names, followed by end as the last value.
/// </summary>
public enum LevelNames { Tutorial, Ladders, Springs, Caves, Chasm, Cliff, end }
