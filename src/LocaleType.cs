/// <summary>
/// Fourteen locale codes; en is 0 and therefore the default value.
/// </summary>
public enum LocaleType {
    en = 0,
    ko = 1,
    ja = 2,
    zh_cn = 3,
    zh_tw = 4,
    fr = 5,
    de = 6,
    es = 7,
    pt = 8,
    it = 9,
    nl = 10,
    ru = 11,
    tr = 12,
    no = 13,
}
