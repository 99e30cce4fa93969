/// <summary>
/// Currency kinds; NONE is 0, so an unset field defaults to NONE.
/// </summary>
public enum CURRENCY_TYPE {
    NONE = 0,
    GOLD = 1,
    CASH = 2,
    RUBY = 3,
}
