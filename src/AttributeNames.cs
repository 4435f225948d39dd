/// <summary>
/// Three meal attributes; Level casts bottle indices into this order.
/// </summary>
public enum AttributeNames { spicy, vegan, gluten }
