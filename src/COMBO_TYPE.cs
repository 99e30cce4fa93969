/// <summary>
/// Seven hand combinations with explicit values 0 to 6, so the numbering is fixed.
/// </summary>
public enum COMBO_TYPE {
    ONEPAIR = 0,
    TWOPAIR = 1,
    TRIPLE = 2,
    FULLHOUSE = 3,
    FOURCARD = 4,
    FLUSH = 5,
    STRAIGHT = 6,
}
