/*
 * Const strings for a user's play statistics, such as wins, plays, win ratio, league, ranking and
 * gold totals.
 */
namespace Constants
{
	public class UserInfoStrings
	{
		public const string WIN = "win";
		public const string PLAY = "play";
		public const string WIN_RATIO = "win_ratio";
		public const string LEAGUE = "league";
		public const string RANKING = "ranking";
		public const string UNITS_WON = "units_won";
		public const string UNITS_LOST = "units_lost";
		public const string HIGHEST_GOLD = "highest_gold";
		public const string SEND_GOLD = "send_gold";
	}
}
