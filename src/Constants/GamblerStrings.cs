/*
 * Const strings for per-gambler data, in three groups: seat and round state, profile and betting
 * fields, and vaults. Because these are const, C# copies each value into the code that uses it at
 * compile time, so callers in other assemblies must be rebuilt to see a changed text.
 */
namespace Constants
{
	public class GamblerStrings
	{
		public const string INFO = "info";
		public const string CARD_COUNT = "card_count";
		public const string STATE = "state";
		public const string SOCIAL_ID = "social_id";
		public const string SAT = "sat";
		public const string LEADER = "leader";
		public const string POT = "pot";
		public const string COMBINATION = "combination";
		/// <summary>
		/// COMBINATION_ACTION's text, stateCombo, is camelCase, unlike the snake_case texts around
		/// it.
		/// </summary>
		public const string COMBINATION_ACTION = "stateCombo";
		public const string COMBINATION_DAMAGE = "combinationDamage";
		
		public const string NICKNAME = "nickname";
		public const string THUMB = "thumb";
		public const string HIDETHUMB = "hidethumb";
		public const string BANNER = "banner";
		public const string GOLD = "gold";
		public const string RAISE_COUNT = "raise_count";
		public const string CARDS = "cards";
		
		public const string VAULTS = "vaults";
		public const string VAULT = "vault";
	}
}
