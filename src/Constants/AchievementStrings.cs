/*
 * Named const strings for achievement data, so callers can use these fields instead of repeating
 * the literals.
 */
namespace Constants
{
	public class AchievementStrings
	{
		public const string ID = "id";
		public const string COUNT_TYPE = "count_type";
		public const string GOAL = "goal";
		/// <summary>
		/// REWARD_TYPE and REWARD_VALUE hold the same texts as MessageStrings.TYPE and
		/// MessageStrings.REWARDS.
		/// </summary>
		public const string REWARD_TYPE = "type";
		public const string REWARD_VALUE = "value";
		public const string ACHIEVEMNT_ID_ANDROID = "google";
		public const string ACHIEVEMNT_ID_IOS = "apple";
	}
}
