/*
 * A card unit read from a hashtable, with helpers that turn its name and attribute into locale
 * keys, sprite names, colors and a poker-style rank. SetUnit fills every field. Most derived
 * strings use the raw name lowercased with spaces removed. The < and > operators order units by
 * damage, treating 1 and 14 as the same top rank and breaking ties by attribute. The nested
 * comparer sorts by damage plus combo minus debuff, then by attribute.
 */
using System.Collections;
using UnityEngine;

public class Unit
{
	private const string ICON = "icon_";
	private const string CARD = "_card";

	//NGUI Color
	private const string demonNGUIColor = "[B71266]";
	private const string humanNGUIColor = "[0B74EB]";
	private const string rageNGUIColor = "[EB0B30]";
	private const string natureNGUIColor = "[11760C]";
	private const string NGUIColorPostfix = "[-]";

	private const string abilityPrefix = "ability_";

	/// <summary>
	/// Components are on a 0-255 scale. unitTypeThumbColor divides by 255 to get Unity's 0-1 range,
	/// so 183 becomes about 0.718.
	/// </summary>
	private Color demonColor = new Color(183f, 18f, 102f, 255f);
	private Color humanColor = new Color(11f, 116f, 235f, 255f);
	private Color rageColor = new Color(235f, 11f, 48f, 255f);
	private Color natureColor = new Color(17f, 118f, 12f, 255f);

	private const string icon = "Icon";

	public Unit(Hashtable unit)
	{
		SetUnit(unit);
	}

	public string id { get; private set; }
    public bool from_vault { get; private set; }
    public int combo { get; private set; }
    public int debuff { get; private set; }
	public string rawName { get; private set; }
	public string name
	{
		get
		{
			// The locale key is the raw name lowercased with spaces removed, so "Fire Knight"
			// becomes "fireknight".
			return AutoSingleton<LocalizationManager>.Instance.Locale(rawName.Replace(" ", string.Empty).ToLower());
		}
	}
	public string ability
	{
		get
		{
			string key = StringUtil.MakeFullString(abilityPrefix, rawName.Replace(" ", string.Empty).ToLower());
			// Returns an empty string, not the key, when no translation exists.
			if (AutoSingleton<LocalizationManager>.Instance.ContainsKey(key))
			{
				return AutoSingleton<LocalizationManager>.Instance.Locale(key);
			}
			return string.Empty;
		}
	}

	public UNIT_TYPE attribute { get; private set; }

	public string attributeCard
	{
		get
		{
			return StringUtil.MakeFullString(attribute.ToString().ToLower(), CARD);
		}
	}

	public string attributeIcon
	{
		get
		{
			return StringUtil.MakeFullString(ICON, attribute.ToString().ToLower());
		}
	}

	public int damage { get; private set; }
    public string unitDamageForPoker
    {
        get
        {
            return GetUnitDamageForPoker(damage);
        }
    }
    public string social_id { get; private set; }
	public bool isNew { get; private set; }

	public string hint { get; private set; }
    public bool is_shield { get; private set; }

    public string unitTypeThumb
	{
		get
		{
			// Takes the first character of the attribute's enum name, so RAGE gives "R".
			return attribute.ToString()[0].ToString();
		}
	}

	public Color unitTypeThumbColor
	{
		get
		{
			// Red is the result for any attribute outside the four handled cases.
			Color color = Color.red;
			switch (attribute)
			{
				case UNIT_TYPE.RAGE:
					color = rageColor / byte.MaxValue;
					break;
				case UNIT_TYPE.DEMON:
					color = demonColor  / byte.MaxValue;
					break;
				case UNIT_TYPE.HUMAN:
					color = humanColor  / byte.MaxValue;
					break;
				case UNIT_TYPE.NATURE:
					color = natureColor / byte.MaxValue;
					break;
			}

			return color;
		}
	}

    public float damageRate
    {
        get
        {
            // The sum is divided by 15, so damage 10 with combo 2 gives 0.8. Debuff is not
            // subtracted, and the rate exceeds 1 when the sum is over 15.
            return (damage + combo) / 15f;
        }
    }
    public string abilityLocaleKey
    {
        get
        {
            // The same raw-name key that ability looks up.
            return abilityPrefix + GetUnitIDFromUnitName();
        }
    }

    public void SetUnit(Hashtable unit)
	{
		id = JsonUtil.ExtractString(unit, "id", string.Empty);
        from_vault = JsonUtil.ExtractBool(unit, "from_vault", false);
        combo = JsonUtil.ExtractInt(unit, "combo", 0);
        debuff = JsonUtil.ExtractInt(unit, "debuff", 0);
        rawName = JsonUtil.ExtractString(unit, "name", string.Empty);
		damage = JsonUtil.ExtractInt(unit, "damage", 0);
		string attributeString = JsonUtil.ExtractString(unit, "attribute", string.Empty);
		attribute = JsonData.DATA.GetUnitTypeFromString(attributeString);
		social_id = JsonUtil.ExtractString(unit, "social_id", string.Empty);
		isNew = JsonUtil.ExtractBool(unit, "_new", false);
		hint = JsonUtil.ExtractString(unit, "hint", string.Empty);
        is_shield = JsonUtil.ExtractBool(unit, "_protected", false);
    }

    /// <summary>
    /// Gives the same string as GetUnitIconFromUnitName: the lowercase attribute, an underscore,
    /// then the unit id. For example, HUMAN and "Fire Knight" give "human_fireknight".
    /// </summary>
    public string GetUnitPrefabKeyFromUnitName()
    {
        return attribute.ToString().ToLower() + "_" + GetUnitIDFromUnitName();
    }

    public string GetUnitIDFromUnitName()
    {
        return rawName.Replace(" ", string.Empty).ToLower();
    }

    public static string GetUnitIDFromUnitName(string rawName)
    {
        return rawName.Replace(" ", string.Empty).ToLower();
    }

    public string GetUnitIconFromUnitName()
	{
		return attribute.ToString().ToLower() + "_" + GetUnitIDFromUnitName();
	}

	/// <summary>
	/// Wraps the text in the attribute's NGUI color tag and the closing tag. Any other attribute
	/// returns an empty string, so the text is dropped.
	/// </summary>
	public static string GetNGUIColorString(UNIT_TYPE attribute, string text)
	{
		string coloredString = string.Empty;

		switch (attribute)
		{
			case UNIT_TYPE.RAGE:
				coloredString = StringUtil.MakeFullString(rageNGUIColor, text, NGUIColorPostfix);
				break;
			case UNIT_TYPE.DEMON:
				coloredString = StringUtil.MakeFullString(demonNGUIColor, text, NGUIColorPostfix);
				break;
			case UNIT_TYPE.HUMAN:
				coloredString = StringUtil.MakeFullString(humanNGUIColor, text, NGUIColorPostfix);
				break;
			case UNIT_TYPE.NATURE:
				coloredString = StringUtil.MakeFullString(natureNGUIColor, text, NGUIColorPostfix);
				break;
		}

		return coloredString;
	}

	/// <summary>
	/// Maps 11 to 14 to J, Q, K and A, maps 1 to A as well, and maps 0 to empty. Any other value,
	/// including negatives, is printed as a number, so 7 gives "7".
	/// </summary>
	public static string GetUnitDamageForPoker(int unitDamage)
	{
		string pokerUnitDamage = string.Empty;

		switch (unitDamage)
		{
			case 11:
				pokerUnitDamage = "J";
				break;
			case 12:
				pokerUnitDamage = "Q";
				break;
			case 13:
				pokerUnitDamage = "K";
				break;
			case 14:
				pokerUnitDamage = "A";
				break;
			case 1:
				pokerUnitDamage = "A";
				break;
			case 0:
				pokerUnitDamage = string.Empty;
				break;
			default:
				pokerUnitDamage = unitDamage.ToString();
				break;
		}

		return pokerUnitDamage;
	}

	/// <summary>
	/// Damage 1 and 14 count as the same rank, and on equal rank the lower attribute enum value is
	/// smaller. Otherwise a 1 outranks any damage under 14, so a 1 compared with 13 returns false
	/// here. Equal damage and equal attribute return false.
	/// </summary>
	public static bool operator <(Unit a, Unit b)
	{
		if (a.damage == b.damage || (a.damage == 1 && b.damage == 14) || (a.damage == 14 && b.damage == 1))
		{
			if (a.attribute < b.attribute)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else if (a.damage == 1 && b.damage < 14)
		{
			return false;
		}
		else if (b.damage == 1 && a.damage < 14)
		{
			return true;
		}

		return a.damage < b.damage;
	}

	/// <summary>
	/// Mirrors &lt;: when two units differ in rank or attribute, exactly one of a &gt; b and a &lt;
	/// b is true.
	/// </summary>
	public static bool operator >(Unit a, Unit b)
	{
		if (a.damage == b.damage || (a.damage == 1 && b.damage == 14) || (a.damage == 14 && b.damage == 1))
		{
			if (a.attribute > b.attribute)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else if (a.damage == 1 && b.damage < 14)
		{
			return true;
		}
		else if (b.damage == 1 && a.damage < 14)
		{
			return false;
		}

		return a.damage > b.damage;
	}

	/// <summary>
	/// Orders units by effective damage (damage plus combo minus debuff), then by attribute. Unlike
	/// the operators, it treats 1 as a low value, so a 1 with no combo sorts below a 2.
	/// </summary>
	public class Sort_Vault_Race_Damage_Comparer : System.Collections.Generic.IComparer<Unit>
	{
		public int Compare(Unit a, Unit b)
		{
		    if (a.damage + a.combo - a.debuff > b.damage + b.combo - b.debuff)
		        return 1;

		    if (a.damage + a.combo - a.debuff < b.damage + b.combo - b.debuff)
		        return -1;

			if (a.attribute > b.attribute)
				return 1;

			if (a.attribute < b.attribute)
				return -1;

			return 0;
		}
	}
    /// <summary>
    /// A shared stateless instance, so callers need not create a comparer.
    /// </summary>
    public static Sort_Vault_Race_Damage_Comparer sc = new Sort_Vault_Race_Damage_Comparer();
}
