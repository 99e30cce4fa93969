/*
 * Groups string constants into classes by area: keys and values for units, betting, results, chat
 * and shop data, plus names for sounds, UI objects, UI animations and Facebook events. Every
 * member is a public const string, so the classes hold no state and need no order of calls. Const
 * values are copied into the code that uses them at compile time, so a changed value here only
 * reaches callers once they are rebuilt. Several classes reuse the same text, such as "id" and
 * "hint", yet each is a separate constant.
 */
using UnityEngine;

namespace Constants
{
    /// <summary>
    /// Most values here are plain words, but NEW and IS_SHIELD begin with an underscore, and
    /// IS_SHIELD's text does not match its name, so go by the value when matching keys.
    /// </summary>
    public class UnitStrings
    {
        public const string ID = "id";
        public const string FROM_VAULT = "from_vault";
        public const string COMBO = "combo";
        public const string DEBUFF = "debuff";
        public const string NAME = "name";
        public const string ATTRIBUTE = "attribute";
        public const string DAMAGE = "damage";
        public const string NEW = "_new";
        public const string HINT = "hint";
        public const string IS_SHIELD = "_protected";
        public const string MAGIC_CIRCLE = "magicCircle";
        public const string UNIT_STOMP = "unitStomp";
        /// <summary>
        /// The three transform constants end in "Point" rather than "Transform", so the text to
        /// look for differs from the constant names.
        /// </summary>
        public const string ATTACK_TRANSFORM = "attackPoint";
        public const string HIT_TRANSFORM = "hitPoint";
        public const string PROJECTILE_TRANSFORM = "projectilePoint";
        public const string SHADOW = "shadow";
        public const string REMOVE = "remove";
    }

    public class BettingStrings
    {
        public const string CONDITION = "condition";
        public const string CALL = "call";
        public const string ALL_IN = "allin";
        public const string FOLD = "fold";
        public const string BET = "bet";
        public const string RAISE = "raise";
        public const string CHECK = "check";
        /// <summary>
        /// Named BETTING, but its text is "type", so code using this constant works with the key
        /// "type".
        /// </summary>
        public const string BETTING = "type";
        public const string BETTING_AMOUNT = "amount";
        /// <summary>
        /// BET_AMOUNT ("betAmount") and BETTING_AMOUNT ("amount") hold different text, so the two
        /// cannot stand in for each other.
        /// </summary>
        public const string BET_AMOUNT = "betAmount";
        public const string BET_SLIDE = "slide";
    }

    public class ResultStrings
    {
        public const string RESULT = "result";
        public const string REASON = "reason";
        public const string DESC = "desc";
        /// <summary>
        /// These reason values are upper case, unlike BettingStrings.FOLD ("fold"); C# string
        /// equality is case-sensitive by default, so the two do not match each other.
        /// </summary>
        public const string FOLD = "FOLD";
        public const string END = "END";
        public const string HIGH_HAND = "HIGH_HAND";
        public const string HIGH_RANK = "HIGH_RANK";
        public const string DISCONNECT = "DISCONNECT";
        public const string WINNER_ID = "winner_id";
        public const string HINT_221 = "hint_221";
        public const string HINT = "hint";
        public const string WIN_COUNT = "win_count";
        public const string WINNING_GOLDS = "winning_golds";
        public const string WINNING_BONUS = "winning_bonus";
        public const string WINNING_BONUS_DESC = "winning_bonus_desc";
        public const string WINNER_DESC = "winDesc";
        /// <summary>
        /// These two values are text that includes the percent sign, not numbers, so reading them
        /// as numbers needs the sign removed first.
        /// </summary>
        public const string WINNER_DESC_PERFECT = "30%";
        public const string WINNER_DESC_GREAT = "10%";
        public const string PLAYERS_COUNT = "players_count";
    }

    public class Sound
    {
        public const string PLAY_WITH_NAME = "PlaySoundWithSoundName";
        public const string UNIT_GET = "unitGetSound";
        public const string STOMP = "unitStompSound";
        public const string UNIT_REVEAL = "unitReveal";
        public const string DROP_OFF = "longStoneSound";
        public const string NEW_PLAYER_COME = "victorySound";
    }

    public class Chat
    {
        public const string CHAT = "chat";
        public const string MESSAGE = "msg";
        /// <summary>
        /// These hold "Show" and "Hide", while UIAnimation holds "ShowUI" and "HideUI", so the two
        /// pairs are not interchangeable.
        /// </summary>
        public const string SHOW = "Show";
        public const string HIDE = "Hide";
    }

    public class UI
    {
        public const string LOBBY = "LobbyUI";
        public const string MESSAGE = "MessageUI";
        public const string SHOP = "ShopUI";
        public const string LEADER_BOARD = "LeaderBoardUI";
        public const string BUDDY_ENEMY = "BuddyEnemyUI";
    }

    public class UIAnimation
    {
        public const string SHOW = "ShowUI";
        public const string HIDE = "HideUI";
    }

    public class FacebookEvent
    {
        public const string LOGIN_FB = "FB Login";
        public const string LOGOUT_FB = "FB Logout";
        public const string LOGIN_FB_FAILED = "FB Login Failed";
        public const string GET_SOCIAL_ID = "Get Social ID";
        public const string GET_FRIENDS_INFO_FINISHED = "FB GetFriendsInfo Finished";
    }

    public class ShopDataString
    {
        public const string ID = "id";
        public const string CURRENCY_TYPE = "currency_type";
        public const string COST = "cost";
        public const string SALE = "sale";
        public const string ASSET_NAME = "asset_name";
        public const string TARGET = "target";
        public const string TARGET_VALUE = "target_value";

        /// <summary>
        /// Platform-specific keys come in Android and iOS pairs, and the "_GA" pairs further down
        /// repeat the same pattern, so a change to one platform's key usually needs its partner
        /// checked too.
        /// </summary>
        public const string PRODUCT_ID_ANDROID = "sku_id_android";
        public const string PRODUCT_ID_IOS = "sku_id_ios";
        public const string CASH = "cash";
        public const string GOLD = "gold";
        public const string RUBY = "ruby";
        public const string SCALE_RATIO = "scale_ratio";
        public const string BEST_DEAL = "best_deal";
        public const string VALUE = "value";

        public const string TARGET1 = "target1";
        public const string TARGET2 = "target2";

        public const string CURRENCY_ANDROID = "currency_android";
        public const string AMOUNT_ANDROID = "amount_android";
        public const string CURRENCY_IOS = "currency_ios";
        public const string AMOUNT_IOS = "amount_ios";
        public const string CURRENCY_ANDROID_GA = "currency_android_GA";
        public const string AMOUNT_ANDROID_GA = "amount_android_GA";
        public const string CURRENCY_IOS_GA = "currency_ios_GA";
        public const string AMOUNT_IOS_GA = "amount_ios_GA";


    }
          
}
