/*
 * Gathers string constants that other code can share as event or message keys, so that senders and
 * listeners use one spelling. The class holds no state and no methods. Each member is a
 * compile-time constant, so C# copies its value into every assembly that reads it, and a changed
 * value takes effect there only after a rebuild.
 */
namespace Constants
{
	public class Events
	{
		public const string REFRESH_UI = "RefreshUI";
		public const string REFRESH_GAMBLE_PROFILE = "RefreshGamblerUI";
		/// <summary>
		/// WIN is lower-case "win", while WINNER below is "Win"; an ordinal comparison treats them
		/// as two keys, a case-insensitive one as the same key.
		/// </summary>
		public const string WIN = "win";
		
		public const string LOGIN = "Login";
		public const string GUEST_LOGIN = "GuestLogin";
	    public const string ARE_YOU_READY = "AreYouReady";
		public const string JOIN = "Join";
	    public const string ROOM_UPDATED = "UpdateRoom";

		public const string BEGIN = "Begin";
		/// <summary>
		/// The value is "ReceiveUnit", not a spelling taken from the constant's name, so code
		/// matching by value needs that exact string.
		/// </summary>
		public const string RECEIVE_CARD = "ReceiveUnit";
		public const string REQUEST_BET = "RequestBet";
		public const string BETTING = "Betting";
		public const string BET_COMPLETE = "BetComplete";
		public const string FINAL_ROUND = "FinalRound";
		public const string RESULT = "Result";
		public const string REQUEST_BOOTY = "RequestBooty";
		public const string SELECT_BOOTY = "SelectBooty";
	    public const string SELECTED_BOOTY = "SelectedBooty";
	    public const string EMPTY_BOOTY = "EmptyBooty";
		public const string RESET = "Reset";
		public const string NO_GAME = "NoGame";
		public const string CLOSE = "Close";
		
		public const string CHOOSE = "ChooseUnit";
		public const string EXPEL = "Expel";
		public const string UNIT_SHAWN = "UnitShawn";
		public const string NEXT_USER = "NextUser";
		public const string FINISHED_BATTLES = "FinishedBattles";

		public const string RESOLUTION_16_9_IPHONE = "16:9iPhone";


	    public const string SET_NICKNAME_OK = "SetNicknameOK";
	    public const string SET_NICKNAME_FAILED = "SetNicknameFailed";
	    
		/// <summary>
		/// SHOW_COMBINATION and SHOW both hold "Show", so a listener cannot tell which name a
		/// sender used, and one switch statement cannot list both as case labels.
		/// </summary>
		public const string SHOW_COMBINATION = "Show";
		public const string COMBINATION_ACTION_UI = "Combo";
		public const string SHOW = "Show";
		public const string SHOW_LONG = "ShowLong";
		public const string HIDE = "Hide";
		public const string SHOW_AND_WAIT = "ShowAndWait";
		public const string COMBINATION_EFFECT = "ComboEffect";
		public const string SHOW_COMBO = "ShowCombo";
		public const string SHOW_INSTANCE = "ShowInstance";
		public const string HIDE_INSTANCE = "HideInstance";
		public const string SHOW_LOBBY = "ShowLobby";
		
		public const string WINNER = "Win";
		public const string VICTORY = "Victory";
		
		public const string WINNER_GET_GOLDS = "GetGoldAnimation";
		public const string GOLD_ANIMATION_END = "GoldAnimationEnd";
			
		public const string GOLD_ANIMATION = "GoldAnimation";
		
		
		public const string OBSERVER = "Observer";
		public const string NEXT = "Next";
		public const string LOADED = "Loaded";
		public const string FAILED = "Failed";
		
		public const string No = "No";

		/// <summary>
		/// The variant without blocker has its own value, so an exact match on "ShowServerLoading"
		/// does not also catch it.
		/// </summary>
		public const string SHOW_SERVER_LOADING = "ShowServerLoading";
		public const string SHOW_SERVER_LOADING_WITHOUT_BLOCKER = "ShowServerLoadingWithoutBlocker";
		public const string HIDE_SERVER_LOADING = "HideServerLoading";

		public const string FIGHT = "Fight";

		public const string RETRY = "Retry";
		
		public const string SKIP_TUTORIAL = "SkipTutorial";
		
		public const string COMPLETED = "Completed";
	}
}
