/*
 * A unit definition holding a name, an attribute and a damage range. It is built either from
 * values or from a hashtable, where missing min_damage and max_damage default to 0 and the
 * attribute string is converted by JsonData.DATA.
 */
using System.Collections;

public class UnitBase
{
    public string unitName;
    public UNIT_TYPE attribute;
    public int minDamage;
    public int maxDamage;

    public UnitBase(string nUnitName, UNIT_TYPE nAttribute, int nMinDamage, int nMaxDamage)
    {
        unitName = nUnitName;
        attribute = nAttribute;
        minDamage = nMinDamage;
        maxDamage = nMaxDamage;
    }

    public UnitBase(string nUnitName, Hashtable unitTable)
    {
        unitName = nUnitName;
        string attributeString = JsonUtil.ExtractString(unitTable, "attribute", string.Empty);
        attribute = JsonData.DATA.GetUnitTypeFromString(attributeString);
        minDamage = JsonUtil.ExtractInt(unitTable, "min_damage", 0);
        maxDamage = JsonUtil.ExtractInt(unitTable, "max_damage", 0);
    }
}
