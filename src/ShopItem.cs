/*
 * Maps server currency strings to CURRENCY_TYPE and builds a currency's icon sprite name from its
 * enum name.
 */
using Constants;

public class ShopItem
{
	public static CURRENCY_TYPE ConvertCurrencyType(string currencyType)
	{
		switch (currencyType)
		{
			case ShopDataString.GOLD: return CURRENCY_TYPE.GOLD;
			case ShopDataString.CASH: return CURRENCY_TYPE.CASH;
			case ShopDataString.RUBY: return CURRENCY_TYPE.RUBY;
			// Any other string, null included, gives NONE.
			default: return CURRENCY_TYPE.NONE;
		}
	}

	/// <summary>
	/// The currency's sprite name, e.g. "icon_gold"; NONE has none.
	/// </summary>
	public static string GetCurrencyIcon(CURRENCY_TYPE currencyType)
	{
		if (currencyType == CURRENCY_TYPE.NONE)
			return string.Empty;

		return StringUtil.MakeFullString("icon_", currencyType.ToString().ToLower());
	}
}
