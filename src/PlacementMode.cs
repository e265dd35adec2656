/// <summary>
/// Editor placement modes; Size comes last, so its value equals the mode count.
/// </summary>
public enum PlacementMode {SequentialMode, FreePlacementMode, DecorationMode, Size}
