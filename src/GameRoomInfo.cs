/*
 * Holds the client's copy of a betting game room's state, read from a hashtable. The constructor
 * does a full read with defaults. Later calls with isUpdate true keep the current value for almost
 * every key the update omits. State strings map to the GameState enum. The per-player info table
 * is merged into a Gambler dictionary that keeps existing objects. The seqs and players lists are
 * copied into string lists without "_end_" markers.
 */
using System.Collections;
using System.Collections.Generic;

public class GameRoomInfo
{
    /// <summary>
    /// AreYouReady has no string mapped to it, because GetState turns "areyouready" into Wait.
    /// </summary>
    public enum GameState
    {
        Wait,
        AreYouReady,
        Begin,
        Distribute,
        RequestBet,
        BetComplete,
        Choose,
        FinalRound,
        Finish,
        WaitResultDone,
        RequestBooty
    };

    /// <summary>
    /// These raw values are kept so that an update omitting a key can fall back to the last value
    /// received.
    /// </summary>
    private string _state;
    private Hashtable _info;
    private ArrayList _seqs;
    private ArrayList _players;

    public GameRoomInfo(Hashtable room)
    {
        SetGameRoomInfo(room, false);
    }

    public ArrayList pos { get; private set; }
    public ArrayList startingPos { get; private set; }
    public long pot { get; private set; }
    public long stake { get; private set; }
    /// <summary>
    /// This is the only property with a public setter, and reading the room never writes it.
    /// </summary>
    public long customStake { get; set; }
    public int users_count { get; private set; }
    public GameState state { get; private set; }
    public long allin_pot { get; private set; }
    public long ante { get; private set; }
    public long buyin_min { get; private set; }
    public long buyin_max { get; private set; }
    public string bet_leader { get; private set; }
    public Dictionary<string, Gambler> info { get; private set; }
    public List<Gambler> infoArray { get; private set; }
    public string id { get; private set; }
    public int round { get; private set; }
    public int random { get; private set; }
    public List<string> seqs { get; private set; }
    public List<string> players { get; private set; }

    /// <summary>
    /// When isUpdate is true, most keys use their current value as the default. When it is false,
    /// missing keys fall back to zero, empty collections, "begin" for the state and "0.0" for the
    /// id.
    /// </summary>
    public void SetGameRoomInfo(Hashtable room, bool isUpdate)
    {
        if (isUpdate)
        {
            pos = JsonUtil.ExtractArrayList(room, "pos", pos);
            pot = JsonUtil.ExtractLong(room, "pot", pot);
            stake = JsonUtil.ExtractLong(room, "stake", stake);
            users_count = JsonUtil.ExtractInt(room, "users_count", users_count);
            _state = JsonUtil.ExtractString(room, "state", _state);
            // The state enum is recomputed from _state on every update, even when the key is
            // absent.
            state = GetState(_state);
            allin_pot = JsonUtil.ExtractLong(room, "allin_pot", allin_pot);
            ante = JsonUtil.ExtractLong(room, "ante", ante);
            buyin_min = JsonUtil.ExtractLong(room, "buyin_min", buyin_min);
            buyin_max = JsonUtil.ExtractLong(room, "buyin_max", buyin_max);
            _info = JsonUtil.ExtractHashtable(room, "info", _info);
            SetGamblersInfo(_info);
            id = JsonUtil.ExtractString(room, "id", id);
            _seqs = JsonUtil.ExtractArrayList(room, "seqs", _seqs);
            seqs = GetSeqs(_seqs);
            _players = JsonUtil.ExtractArrayList(room, "players", _players);
            players = GetSeqs(_players);
            // Unlike the other fields in the update branch, round falls back to 0, not its current
            // value, when the update lacks it.
            round = JsonUtil.ExtractInt(room, "round", 0);
            random = JsonUtil.ExtractInt(room, "random", random);
        }
        else
        {
            pos = JsonUtil.ExtractArrayList(room, "pos", new ArrayList());
            pot = JsonUtil.ExtractLong(room, "pot", 0);
            stake = JsonUtil.ExtractLong(room, "stake", 0);
            users_count = JsonUtil.ExtractInt(room, "users_count", 0);
            _state = JsonUtil.ExtractString(room, "state", "begin");
            state = GetState(_state);
            allin_pot = JsonUtil.ExtractLong(room, "allin_pot", 0);
            ante = JsonUtil.ExtractLong(room, "ante", 0);
            buyin_min = JsonUtil.ExtractLong(room, "buyin_min", 0);
            buyin_max = JsonUtil.ExtractLong(room, "buyin_max", 0);
            _info = JsonUtil.ExtractHashtable(room, "info", new Hashtable());
            SetGamblersInfo(_info);
            id = JsonUtil.ExtractString(room, "id", "0.0");
            _seqs = JsonUtil.ExtractArrayList(room, "seqs", new ArrayList());
            seqs = GetSeqs(_seqs);
            _players = JsonUtil.ExtractArrayList(room, "players", new ArrayList());
            players = GetSeqs(_players);
            round = JsonUtil.ExtractInt(room, "round", 0);
            random = JsonUtil.ExtractInt(room, "random", 0);
        }
    }

    /// <summary>
    /// Any string not listed, including null, yields Begin. For example, "paused" gives Begin.
    /// </summary>
    GameState GetState(string stateString)
    {
        GameState state = GameState.Begin;

        switch (stateString)
        {
            case "wait":
                state = GameState.Wait;
                break;
            case "areyouready":
                state = GameState.Wait;
                break;
            case "begin":
                state = GameState.Begin;
                break;
            case "distribute":
                state = GameState.Distribute;
                break;
            case "request_bet":
                state = GameState.RequestBet;
                break;
            case "bet_complete":
                state = GameState.BetComplete;
                break;
            case "choose":
                state = GameState.Choose;
                break;
            case "final_round":
                state = GameState.FinalRound;
                break;
            case "finish":
                state = GameState.Finish;
                break;
            case "wait_result_done":
                state = GameState.WaitResultDone;
                break;
            case "request_booty":
                state = GameState.RequestBooty;
                break;
        }

        return state;
    }

    /// <summary>
    /// Gambler objects are reused by key: an existing entry is updated in place, and a new key
    /// creates one. Keys that disappear from infoData stay in info but are left out of infoArray.
    /// infoArray is rebuilt in the order the Hashtable yields its keys.
    /// </summary>
    void SetGamblersInfo(Hashtable infoData)
    {
        // Both collections are created together on the first call, so both are non-null after any
        // call.
        if (info == null)
        {
            info = new Dictionary<string, Gambler>();
            infoArray = new List<Gambler>();
        }

        infoArray.Clear();
        foreach (string key in infoData.Keys)
        {
            if (info.ContainsKey(key))
            {
                // Each value in infoData must be a Hashtable, or the cast throws.
                info[key].SetGambler((Hashtable)infoData[key], true);
            }
            else
            {
                Gambler newGambler = new Gambler((Hashtable)infoData[key]);
                info.Add(key, newGambler);
            }

            infoArray.Add(info[key]);
        }
    }

    /// <summary>
    /// Converts each element with ToString and drops any that equal "_end_". For example, ["a",
    /// "b", "_end_"] gives ["a", "b"].
    /// </summary>
    List<string> GetSeqs(ArrayList seqs)
    {
        List<string> seqArray = new List<string>();
        for (int i = 0; i < seqs.Count; i++)
        {
            if (seqs[i].ToString() != "_end_")
            {
                seqArray.Add(seqs[i].ToString());
            }
        }

        return seqArray;
    }

    /// <summary>
    /// Copies pos element by element into a separate list. Adding to or removing from pos later
    /// does not change startingPos.
    /// </summary>
    public void SetStartingPos()
    {
        startingPos = new ArrayList();
        for (int i = 0; i < pos.Count; i++)
        {
            startingPos.Add(pos[i]);
        }
    }
}
