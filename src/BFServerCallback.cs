/*
 * Delegate type for handlers receiving an error string and a Hashtable result.
 */
using System.Collections;

public delegate void BFServerCallback(string error, Hashtable result);
