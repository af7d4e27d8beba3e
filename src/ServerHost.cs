/*
 * A serializable host and port pair, both held as strings.
 */
using UnityEngine;
using System;

[Serializable]
public class ServerHost
{
    public string host;
    public string port;
}
