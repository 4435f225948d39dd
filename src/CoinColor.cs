/// <summary>
/// Eight coin colors; Level builds one coin prefab per value.
/// </summary>
public enum CoinColor { blue, yellow, pink, green, orange, brown, darkGreen, grey }
