/*
 * Tracks one achievement's progress toward a goal and is built from a hashtable. Setting count
 * clamps it to the goal and reports full progress to GameCenterManager whenever the value reaches
 * a positive goal, so each such set reports again. The platform decides which id field is stored
 * for the report. The nested comparer sorts by state, then by id.
 */
using System.Collections;
using UnityEngine;

public class UserAchievement
{
    /// <summary>
    /// complete is 0, so sorting by state puts complete first, then processing, then rewarded.
    /// </summary>
    public enum State
    {
        complete = 0,
        processing,
        rewarded
    }

    public int id;
    public string count_type;
    int _count;
    public int goal;
    public string reward_type;
    public long reward_value;
    public string achievement_id;
    public State state = State.processing;

    public int count
    {
        set
        {
            _count = value;
            if (_count > goal)
            {
                _count = goal;
            }

            // For example, with goal 10, setting 12 stores 10 and reports 100. A goal of 0 or -1
            // never reports, but with a negative goal the clamp still lowers any larger value to
            // the goal.
            if (_count > 0 && (goal > 0 && _count >= goal))
            {
                AutoSingleton<GameCenterManager>.Instance.ReportProgress(achievement_id, 100, CallbackSendProgress);
            }
        }
        get
        {
            return _count;
        }
    }


    public UserAchievement(Hashtable jsonRaw)
    {
        id = JsonUtil.ExtractInt(jsonRaw, "id", -1);
        count_type = JsonUtil.ExtractString(jsonRaw, "count_type", string.Empty);
        // Set while goal is still 0, so the setter's report check cannot fire here.
        count = 0;
        goal = JsonUtil.ExtractInt(jsonRaw, "goal", -1);
        reward_type = JsonUtil.ExtractString(jsonRaw, "type", string.Empty);
        reward_value = JsonUtil.ExtractLong(jsonRaw, "value", 0);
        state = State.processing;

        // Android reads the "google" key, and iPhone and every other platform read "apple".
        RuntimePlatform platform = Application.platform;
        if (platform == RuntimePlatform.Android)
        {
            achievement_id = JsonUtil.ExtractString(jsonRaw, "google", string.Empty);
        }
        else if (platform == RuntimePlatform.IPhonePlayer)
        {
            achievement_id = JsonUtil.ExtractString(jsonRaw, "apple", string.Empty);
        }
        else
        {
            achievement_id = JsonUtil.ExtractString(jsonRaw, "apple", string.Empty);
        }
    }

    public void SetState(State newState)
    {
        state = newState;
    }

    private void CallbackSendProgress(bool isUpdated)
    {
        Debug.LogWarning(StringUtil.MakeFullString("CallbackSendProgress ID : ", achievement_id, " isUpdated : " , isUpdated.ToString()));
    }

    public class Sort_State_ID_Comparer : System.Collections.Generic.IComparer<UserAchievement>
    {
        /// <summary>
        /// Sorts ascending by state enum value, then by id.
        /// </summary>
        public int Compare(UserAchievement a, UserAchievement b)
        {
            if (a.state > b.state)
                return 1;

            if (a.state < b.state)
                return -1;

            if (a.id > b.id)
                return 1;

            if (a.id < b.id)
                return -1;

            return 0;
        }
    }

    public static Sort_State_ID_Comparer sc = new Sort_State_ID_Comparer();
}
