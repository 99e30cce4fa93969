/*
 * Delegate type for handlers given a server, method name, Hashtable payload and caller-supplied
 * argument.
 */
using System.Collections;

public delegate void BFPushServerCallback(BFServer server, string method, Hashtable data, object arg);
