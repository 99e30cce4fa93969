/*
 * Const strings for message data, with extra groups for message items and for ranking lists.
 */
namespace Constants
{
	public class MessageStrings
	{
		public const string ID = "id";
		public const string SENDER_ID = "sender_id";
		public const string MSG_ID = "msgid";
		public const string NICKNAME = "nickname";
		public const string THUMB = "thumb";
		/// <summary>
		/// REWARDS holds the text value, not rewards, so it matches AchievementStrings.REWARD_VALUE
		/// rather than its own name.
		/// </summary>
		public const string REWARDS = "value";
		public const string TYPE = "type";
		
		// 쪽지 아이템
		public const string ITEM_ID = "item_id";
		public const string AMOUNT = "amount";
		
		// 쪽지 고수리스트
		public const string RANKING = "ranking";
		public const string LEAGUE = "league";
		public const string NAME = "name";
		public const string DAMAGE = "damage";
	}
}
