/*
 * Runs a fixed sequence of test methods, found by reflection, against four BFServer clients that
 * play one game together. Start collects non-public instance methods whose names begin with
 * "Test", puts Setup first and TearDown last, and Update starts one method per frame, but only
 * after the previous one has set testDone_ back to true. Methods whose names begin with
 * "TestAsync" run as coroutines and the rest are invoked directly; login tests count as finished
 * when the push "open" event sets testDone_. Every push goes through RouteMessage, which flags the
 * event name in that client's user data, and WaitTestDone polls those flags against checkCount_.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class BFServerTest : MonoBehaviour
{
    /// <summary>
    /// Index of the next entry in testMethods_ that Update will start.
    /// </summary>
    int testCount_;
    bool testBegin_;
    /// <summary>
    /// Gate between methods: Update clears it before starting one, and the method or a push handler
    /// sets it again to let the next one run.
    /// </summary>
    bool testDone_;
    bool testAllDone_;
    int testAsyncDone_;
    List<MethodInfo> testMethods_;

    /// <summary>
    /// The four clients used by every test; Setup fills them from BFServer.getInstance and
    /// registers the same delegates on each.
    /// </summary>
    private BFServer    s1_ = null;
    private BFServer    s2_ = null;
    private BFServer    s3_ = null;
    private BFServer    s4_ = null;
    /// <summary>
    /// How many clients must have flagged an event before WaitTestDone stops polling; the async
    /// tests change it as the number of expected receivers changes.
    /// </summary>
    private int         checkCount_ = 0;

    void Start()
    {
        Debug.Log("Test begins.");

        Application.runInBackground = true;

        testMethods_ = new List<MethodInfo>();

        // Private instance methods are requested because the test, Setup and TearDown methods are
        // all declared without an access modifier.
        MethodInfo[] methods = GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance);

        MethodInfo tearDown = null;
        foreach(MethodInfo method in methods)
        {
            // Test methods keep the order in which GetMethods returned them.
            if(method.Name.Substring(0, 4) == "Test")
            {
                Debug.Log("METHOD DETECTED: " + method.Name);
                testMethods_.Add(method);
            }
            else if(method.Name == "Setup")
            {
                // Inserted at index 0 so Setup runs before every test wherever it appears in the
                // array.
                testMethods_.Insert(0, method);
            }
            else if(method.Name == "TearDown")
            {
                tearDown = method;
            }
        }
        // Appended after the loop so TearDown is always the last entry.
        if(tearDown != null)
        {
            testMethods_.Add(tearDown);
        }

        testCount_ = 0;
        testBegin_ = false;
        // Starts as true so the first Update call launches Setup at once.
        testDone_ = true;
        testAllDone_ = false;
    }

    /// <summary>
    /// Starts the named coroutine through StartCoroutine(string), which looks the method up on this
    /// component, and waits for it to end.
    /// </summary>
    IEnumerator InvokeAsync(object aMethod)
    {
        string methodName = (aMethod as MethodInfo).Name;
        yield return StartCoroutine(methodName);
        testAsyncDone_ = 0;
        yield return null;
    }

    private void Update()
    {
        // Nothing new starts while the previous method is still running or once the list has been
        // exhausted.
        if (testBegin_ ||
            testAllDone_ ||
            !testDone_)
            return;

        if(testMethods_.Count == 0)
        {
            return;
        }

        // Cleared before the call so the following frames wait until the method or a callback
        // reports completion.
        testDone_ = false;

        MethodInfo m = testMethods_[testCount_];
        string name = string.Format("TESTING ({0}): {1}", testCount_, m.Name);
        Debug.Log(name + " ------------------------------------------------------------");
        // The length check keeps Substring from throwing on short names such as "Setup";
        // "TestLogin1" is long enough, but its first nine characters are "TestLogin", so it is
        // invoked directly.
        if(m.Name.Length < 9 || m.Name.Substring(0, 9) != "TestAsync")
        {
            m.Invoke(this, null);
        }
        else
        {
            StartCoroutine("InvokeAsync", m);
        }
        testCount_++;

        // After the last index has been started, later Update calls return at once.
        if (testCount_ == testMethods_.Count)
            testAllDone_ = true;
    }

    void Setup()
    {
        s1_ = BFServer.getInstance();
        s2_ = BFServer.getInstance();
        s3_ = BFServer.getInstance();
        s4_ = BFServer.getInstance();

        setDelegates(s1_);
        setDelegates(s2_);
        setDelegates(s3_);
        setDelegates(s4_);

        checkCount_ = 0;

        // Setup is synchronous, so it reports completion itself.
        testDone_ = true;
    }

    /// <summary>
    /// Chains connect, the "login" request and connectServerPush, with each step running only
    /// inside the previous step's success callback. The test counts as done only when the "open"
    /// push arrives; an error from connect or login is logged and ends the chain.
    /// </summary>
    void _Login(BFServer s, string test_id)
    {
        // test_id comes back as the arg of RouteMessage and prefixes its log lines.
        s.setPushCallback(RouteMessage, test_id);
        s.connect(
            "1.0.0",
            "ios",
            false,
            (string err, Hashtable result) =>
        {
            if (err != null)
            {
                Debug.Log(err);
                return;
            }
            Hashtable param = new Hashtable();
            param["social_id"] = test_id;
            param["oauthToken"] = "kakaotalkauthtoken01";
            param["nickname"] = "nicknick";
            param["thumb"] = "http://facebook.com/";
            param["gcm_registration_id"] = "TEST";
            s.requestData(
                "login",
                param,
                (string err2, Hashtable result2) =>
            {
                if (err2 != null)
                {
                    Debug.Log(err2);
                    return;
                }

                if (result2 == null)
                {
                    Debug.Log("Something happened!");
                }
                else
                {

                }
                s.connectServerPush(
                       true);

                // This empty table is the one that the flag helpers below cast and index.
                s.SetUserData(new Hashtable());
                return;

            });
            return;
        });
    }

    /// <summary>
    /// Removes one event flag from all four clients so the next wait on the same event name starts
    /// from zero.
    /// </summary>
    void _clearRemainPushCount(string method)
    {
        Hashtable h1 = s1_.GetUserData() as Hashtable;
        h1.Remove(method);
        Hashtable h2 = s2_.GetUserData() as Hashtable;
        h2.Remove(method);
        Hashtable h3 = s3_.GetUserData() as Hashtable;
        h3.Remove(method);
        Hashtable h4 = s4_.GetUserData() as Hashtable;
        h4.Remove(method);
    }

    void _setUserData(BFServer s, string method)
    {
        Hashtable userData = s.GetUserData() as Hashtable;
        userData[method] = "check";
    }

    /// <summary>
    /// Starts from checkCount_ and subtracts one for each client whose user data holds the flag,
    /// e.g. checkCount_ 4 with three clients flagged gives 1, and with all four flagged gives 0.
    /// </summary>
    int _getRemainPushCount(string method)
    {
        int remainCount = checkCount_;
        Hashtable userData = s1_.GetUserData() as Hashtable;
        if (userData[method] != null)
        {
            remainCount--;
        }
        userData = s2_.GetUserData() as Hashtable;
        if (userData[method] != null)
        {
            remainCount--;
        }
        userData = s3_.GetUserData() as Hashtable;
        if (userData[method] != null)
        {
            remainCount--;
        }
        userData = s4_.GetUserData() as Hashtable;
        if (userData[method] != null)
        {
            remainCount--;
        }
        Debug.Log("Remain push count: (" + method + ") " + remainCount);
        return remainCount;
    }

    void setDelegates(BFServer s)
    {
        Debug.Log("Setdelegate");
        // The "open" handler sets testDone_ as well, so a login test completes on whichever path
        // reports the push connection.
        s.addDelegate("open", (a) =>
        {
            Debug.Log("Push connected");
            testDone_ = true;
        });

        s.addDelegate("room_updated", (a) =>
        {
            Debug.Log("room updated");
        });

        s.addDelegate("begin", (a) =>
        {
            Debug.Log("begin");
        });


        s.addDelegate("request_bet", (a) =>
        {
            Debug.Log("request_bet");
        });

        s.addDelegate("betting", (a) =>
        {
            Debug.Log("betting");
        });

        s.addDelegate("bet_complete", (a) =>
        {
            Debug.Log("betting");
        });

        s.addDelegate("final_round", (a) =>
        {
            Debug.Log("betting");
        });
        s.addDelegate("result", (a) =>
        {
            Debug.Log("betting");
        });
    }

    void RouteMessage(BFServer s, string method, Hashtable result, object arg)
    {
        string sarg = arg as string;

        Debug.Log("(" + sarg + ") Method: " + method + " " + result.toJson());

        // The flag is set before the switch, so every event, including unhandled ones, counts
        // toward a wait.
        _setUserData(s, method);

        // "room" is read for every message, but only the "room_updated" case uses it.
        Hashtable room = result["room"] as Hashtable;

        switch (method)
        {
            case "open":
                testDone_ = true;
                Debug.Log("Push connected");
                break;
            case "room_updated":
                Debug.Log(string.Format("[{0}] Room updated: {1}", sarg, room.toJson()));
                break;
            case "begin":
                Debug.Log(string.Format("[{0}] Game begin received", sarg));
                break;
            case "card":
                Hashtable user   = result["user"]   as Hashtable;
                ArrayList cards = user["cards"] as ArrayList;
                Debug.Log(string.Format("[{0}] Card received: {1}", sarg, cards.toJson()));
                break;
            case "request_bet":
                Debug.Log(string.Format("[{0}] User {1} is requested betting", sarg, result["social_id"] as string));
                break;
            case "betting":
                Debug.Log(string.Format("[{0}] User {1} is betting", sarg, result["social_id"] as string));
                break;
            case "bet_complete":
                Debug.Log(string.Format("[{0}] Bet completed", sarg));
                break;
            case "final_round":
                Debug.Log(string.Format("[{0}] Final round of User {1}", sarg, (result["user"] as Hashtable)["social_id"] as string));
                break;
            case "result":
                Debug.Log(string.Format("THE WINNER IS {0}", result["winner_id"] as string));
                break;
            default:
                Debug.Log(string.Format("TODO METHOD: {0} not implemented", method));
                // An unrecognised event sets testAllDone_, so Update starts no further methods.
                testAllDone_ = true;
                break;
        }
    }

    void TestLogin1()
    {
        _Login(s1_, "test_id_1");
    }

    void TestLogin2()
    {
        _Login(s2_, "test_id_2");
    }

    void TestLogin3()
    {
        _Login(s3_, "test_id_3");
    }

    void TestLogin4()
    {
        _Login(s4_, "test_id_4");
    }

    /// <summary>
    /// Polls every 0.3 seconds until the remaining count reaches zero or below, since more players
    /// than counted may have been flagged.
    /// </summary>
    IEnumerator WaitTestDone(string method)
    {
        // This first count is only logged; the loop below does the actual checking.
        int initCount = _getRemainPushCount(method);

        Debug.Log("Init count: " + initCount);

        // The do-while always waits at least 0.3 seconds before the first check.
        do
        {
            yield return new WaitForSeconds(0.3f);
        } while (_getRemainPushCount(method) > 0);

        Debug.Log(string.Format("WAIT-DONE: {0}", method));

        testAsyncDone_--;

        // Flags are cleared only after the wait ends, so events that arrived early still count
        // toward it.
        _clearRemainPushCount(method);

        yield return null;
    }

    /// <summary>
    /// Each join waits for only one "room_updated" flag, because the number of clients notified
    /// grows as players join; a negative remainder still ends the wait.
    /// </summary>
    IEnumerator TestAsyncJoin()
    {
        // One table is reused for all four joins, with its fields overwritten before each send.
        Hashtable userinfo = new Hashtable();
        userinfo["thumb"] = "thumb1.png";
        userinfo["nickname"] = "User1";
        checkCount_ = 1;
        s1_.send("join", userinfo);
        yield return StartCoroutine("WaitTestDone", "room_updated");

        userinfo["thumb"] = "thumb2.png";
        userinfo["nickname"] = "User2";
        s2_.send("join", userinfo);
        yield return StartCoroutine("WaitTestDone", "room_updated");


        userinfo["thumb"] = "thumb3.png";
        userinfo["nickname"] = "User3";
        s3_.send("join", userinfo);
        yield return StartCoroutine("WaitTestDone", "room_updated");


        userinfo["thumb"] = "thumb4.png";
        userinfo["nickname"] = "User4";
        s4_.send("join", userinfo);
        yield return StartCoroutine("WaitTestDone", "room_updated");

        // From here on, each event is expected at all four clients.
        checkCount_ = 4;
        testDone_ = true;
    }

    /// <summary>
    /// All four clients send "ready" at once and share one empty argument table, then the test
    /// waits until each has received "begin".
    /// </summary>
    IEnumerator TestAsyncReady()
    {
        Hashtable arg = new Hashtable();

        s1_.send("ready", arg);
        s2_.send("ready", arg);
        s3_.send("ready", arg);
        s4_.send("ready", arg);

        yield return StartCoroutine("WaitTestDone", "begin");
        testDone_ = true;
    }

    /// <summary>
    /// Players bet in turn: s1 raises with pot 300, s2 calls, s3 folds, s4 calls, and before each
    /// bet the test waits for "betting" and then "request_bet".
    /// </summary>
    IEnumerator TestAsyncRound1()
    {
        Hashtable arg = new Hashtable();

        yield return StartCoroutine("WaitTestDone", "card");

        yield return StartCoroutine("WaitTestDone", "request_bet");

        arg["type"] = "raise";
        arg["pot"] = 300;
        s1_.send("bet", arg);

        yield return StartCoroutine("WaitTestDone", "betting");
        yield return StartCoroutine("WaitTestDone", "request_bet");

        arg["type"] = "call";
        // Removing "pot" leaves only the type in the table for the following bets.
        arg.Remove("pot");
        s2_.send("bet", arg);

        yield return StartCoroutine("WaitTestDone", "betting");
        yield return StartCoroutine("WaitTestDone", "request_bet");

        arg["type"] = "fold";
        s3_.send("bet", arg);

        yield return StartCoroutine("WaitTestDone", "betting");
        yield return StartCoroutine("WaitTestDone", "request_bet");

        arg["type"] = "call";
        s4_.send("bet", arg);

        yield return StartCoroutine("WaitTestDone", "betting");
        yield return StartCoroutine("WaitTestDone", "bet_complete");

        testDone_ = true;
    }

    /// <summary>
    /// Same sequence as TestAsyncRound1, but s3, which folded there, sends no bet.
    /// </summary>
    IEnumerator TestAsyncRound2()
    {
        Hashtable arg = new Hashtable();

        yield return StartCoroutine("WaitTestDone", "card");

        yield return StartCoroutine("WaitTestDone", "request_bet");

        arg["type"] = "raise";
        arg["pot"] = 300;
        s1_.send("bet", arg);

        yield return StartCoroutine("WaitTestDone", "betting");
        yield return StartCoroutine("WaitTestDone", "request_bet");

        arg["type"] = "call";
        arg.Remove("pot");
        s2_.send("bet", arg);

        yield return StartCoroutine("WaitTestDone", "betting");
        yield return StartCoroutine("WaitTestDone", "request_bet");

        arg["type"] = "call";
        s4_.send("bet", arg);

        yield return StartCoroutine("WaitTestDone", "betting");
        yield return StartCoroutine("WaitTestDone", "bet_complete");

        testDone_ = true;
    }

    IEnumerator TestAsyncRound3()
    {
        Hashtable arg = new Hashtable();
        // Three clients are expected to flag "final_round" before the test goes on.
        checkCount_ = 3;
        yield return StartCoroutine("WaitTestDone", "final_round");
        // Only s1, s2 and s4 send "choose", which matches the three players still betting.
        s1_.send("choose", arg);
        s2_.send("choose", arg);
        s4_.send("choose", arg);
        // Set back to 4 because the following events are expected at all four clients.
        checkCount_ = 4;
        yield return StartCoroutine("WaitTestDone", "card");

        yield return StartCoroutine("WaitTestDone", "request_bet");

        arg["type"] = "raise";
        arg["pot"] = 300;
        s1_.send("bet", arg);

        yield return StartCoroutine("WaitTestDone", "betting");
        yield return StartCoroutine("WaitTestDone", "request_bet");

        arg["type"] = "call";
        arg.Remove("pot");
        s2_.send("bet", arg);

        yield return StartCoroutine("WaitTestDone", "betting");
        yield return StartCoroutine("WaitTestDone", "request_bet");

        arg["type"] = "call";
        s4_.send("bet", arg);

        yield return StartCoroutine("WaitTestDone", "betting");
        yield return StartCoroutine("WaitTestDone", "bet_complete");
        // The game ends when every client has received "result".
        yield return StartCoroutine("WaitTestDone", "result");

        testDone_ = true;
    }

    /// <summary>
    /// Sets both flags so that, whatever state the run is in, Update starts nothing after it.
    /// </summary>
    void TearDown()
    {
        testDone_ = true;
        testAllDone_ = true;
    }
}
