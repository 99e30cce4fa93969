/*
 * Const strings for user data: fields any user can have, fields for the user themself, vault
 * values and limits, and progress flags such as tutorial, gacha and achievements. Several texts
 * also appear in other constant classes, among them info, nickname, thumb, gold, banner and vault.
 */
namespace Constants
{
	public class UserStrings
	{
		public const string INFO = "info";
		public const string GUEST = "guest";
		
		//UserInfo
		public const string HIDE_THUMB = "hidethumb";
		public const string SOCIAL_ID = "social_id";
		public const string ENEMY_ID = "enemy_id";
		public const string REVIEW_REWARD = "reviewreward";
		public const string TUTORIAL = "tutorial";
		
		// only Self
		public const string NICKNAME = "nickname";
		public const string LEVEL = "level";
		public const string RUBY = "ruby";
		public const string GOLD = "gold";
		public const string GOLDS = "golds";
		public const string THUMB = "thumb";
		public const string BANNER = "banner";
		public const string EXP = "exp";
		
		public const string TURN_OFF_PUSH = "turnoffpush";
		public const string VAULTS = "vaults";
		public const string VAULT = "vault";
		/// <summary>
		/// The numbered vault texts run vault0 and vault1, with vault0max and vault1max as their
		/// limits, and they use no underscores.
		/// </summary>
		public const string VAULT0 = "vault0";
		public const string VAULT1 = "vault1";
		public const string VAULT0_MAX = "vault0max";
		public const string VAULT1_MAX = "vault1max";
		
		// banners
		public const string BANNERS = "banners";
		
		public const string SHIELD = "shield";
		public const string GACHA = "gacha";
		public const string ACHIEVEMENTS = "achievements";
		public const string ACHIEVEREWARDS = "achieverewards";
		public const string LAST_GIFTED = "lastgifted";
		public const string ALL_DEAD = "all_dead";
		public const string BUY_START_PACK = "buy_stpack";
	}
}
