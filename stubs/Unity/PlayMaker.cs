// Stand-in for PlayMaker, the state machine plug-in: an FSM records the events sent to it and
// shows the state the host sets; actions record the events they fire.
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public readonly List<string> sentEvents = new List<string>();
    public string ActiveStateName = "";

    /// <summary>
    /// Only appends the name to sentEvents; PlayMaker's SendEvent delivers the event to the FSM so
    /// that it can change state, which nothing does here.
    /// </summary>
    public void SendEvent(string eventName) { sentEvents.Add(eventName); }
}

public class PlayMakerGlobals
{
    public static readonly PlayMakerGlobals Instance = new PlayMakerGlobals();
    public readonly FsmVariables Variables = new FsmVariables();
}

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        public readonly List<FsmEvent> events = new List<FsmEvent>();
        /// <summary>
        /// Only records the event; no transition follows, unlike PlayMaker.
        /// </summary>
        public void Event(FsmEvent fsmEvent) { events.Add(fsmEvent); }
    }

    public abstract class FsmStateAction
    {
        public Fsm Fsm = new Fsm();
        public bool Finished;
        public void Finish() { Finished = true; }
        public virtual void Reset() { }
        public virtual void OnEnter() { }
    }

    public class FsmEvent
    {
        public string Name;
        public FsmEvent(string name) { Name = name; }
    }

    public class FsmString
    {
        public string Value;
        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }

    public class FsmBool { public bool Value; }

    public class FsmInt { public int Value; }

    public class FsmVariables
    {
        public static FsmVariables GlobalVariables { get { return PlayMakerGlobals.Instance.Variables; } }
        readonly Dictionary<string, FsmBool> bools = new Dictionary<string, FsmBool>();
        readonly Dictionary<string, FsmInt> ints = new Dictionary<string, FsmInt>();

        public FsmBool GetFsmBool(string name)
        {
            if (!bools.ContainsKey(name)) bools[name] = new FsmBool();
            return bools[name];
        }

        public FsmInt GetFsmInt(string name)
        {
            if (!ints.ContainsKey(name)) ints[name] = new FsmInt();
            return ints[name];
        }
    }

    public class ActionCategoryAttribute : Attribute { public ActionCategoryAttribute(string category) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
    public class RequiredFieldAttribute : Attribute { }
}
