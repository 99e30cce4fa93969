/*
 * Const strings for room data, grouped as table state, betting limits, and the names of nested
 * room, user and round parts.
 */
namespace Constants
{
	public class RoomStrings
	{
		public const string POS = "pos";
		public const string POT = "pot";
		public const string STAKE = "stake";
		public const string USERS_COUNT = "users_count";
		public const string STATE = "state";
		public const string ALLIN_POT = "allin_pot";
		
		public const string ANTE = "ante";
		public const string BUYIN_MIN = "buyin_min";
		public const string BUYIN_MAX = "buyin_max";
		public const string BET_LEADER = "bet_leader";
		
		/// <summary>
		/// INFO holds the same text as GamblerStrings.INFO and UserStrings.INFO.
		/// </summary>
		public const string INFO = "info";
		public const string ID = "id";
		public const string SEQS = "seqs";
		public const string PLAYERS = "players";
		public const string ROUND = "round";
		public const string RANDOM = "random";
		public const string USER = "user";
		public const string ROOM = "room";
		
		public const string INIT_STATE = "begin";
		
		/// <summary>
		/// TOTAL_BET's text, stringTotalBet, is camelCase, unlike the snake_case texts above it.
		/// </summary>
		public const string TOTAL_BET = "stringTotalBet";
	}
	
}
