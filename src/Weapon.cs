/*
 * Holds a weapon's name and damage, built from values or from a hashtable whose missing damage key
 * defaults to 0.
 */
using System.Collections;

public class Weapon
{
    public string weaponName;
    public int damage;

    public Weapon(string nWeaponName, int nDamage)
    {
        weaponName = nWeaponName;
        damage = nDamage;
    }

    public Weapon(string nWeaponName, Hashtable weaponTable)
    {
        weaponName = nWeaponName;
        damage = JsonUtil.ExtractInt(weaponTable, "damage", 0);
    }
}
