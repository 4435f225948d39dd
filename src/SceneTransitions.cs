/// <summary>
/// Three transition kinds, numbered 0 to 2 in the order declared.
/// </summary>
public enum SceneTransitions { crossfade, circlewipe, end }
