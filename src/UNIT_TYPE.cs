/// <summary>
/// Attribute order matters: equal damage falls to the higher attribute.
/// </summary>
public enum UNIT_TYPE {
    NONE = 0,
    HUMAN = 1,
    DEMON = 2,
    NATURE = 3,
    RAGE = 4,
}
