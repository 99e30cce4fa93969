/*
 * A PlayMaker action that opens an app request dialog for friends on Android Facebook, but only
 * when a global write-permission flag is set, and then fires the success or error event.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("Social/Facebook")]
    [Tooltip("Displays a list of friends that the user may send a app request to.")]
    public class AppRequest : FsmStateAction {

        [RequiredField]
        public FsmString title;

        [RequiredField]
        public FsmString message;

        [Tooltip("What event to call on success")]
        public FsmEvent onSuccess;

        [Tooltip("What event to call on error")]
        public FsmEvent onError;

        private FsmString socialError;
        
        public override void Reset() {
        }

        public override void OnEnter() 
        {
            // The permission check reads the global FsmBool named "hasWritePermissions", so that
            // variable must exist and be set before this state runs.
            bool hasWritePermissions = FsmVariables.GlobalVariables.GetFsmBool ("hasWritePermissions").Value;
            if (!hasWritePermissions)
            {
                socialError = "You must have write permissions to call this function";
                Debug.Log (socialError.Value);
                Fsm.Event (onError);
                Finish ();
                return;
            }
            Dictionary<string, string> parameters = new Dictionary<string, string>(){
                { "title", title.Value },
                { "message", message.Value }
            };
            
            // The title and message fields travel as dialog parameters keyed "title" and
            // "message".
            FacebookAndroid.showDialog("apprequests",parameters);

            // Success fires as soon as showDialog returns, and no result from the dialog is
            // checked.
            Fsm.Event(onSuccess);
            Finish ();
        }
    }
}
