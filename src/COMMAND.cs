/// <summary>
/// Five player actions with fixed values 0 to 4.
/// </summary>
public enum COMMAND {
    CHECK = 0,
    RAISE = 1,
    ALL_IN = 2,
    CALL = 3,
    FOLD = 4,
}
