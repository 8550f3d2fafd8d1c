/*
 * Reads the current time from GameServer, which returns DateTime.UtcNow.
 */
using System;

public class ServerTime
{
	public static DateTime pCurrentTime
	{
		get { return GameServer.Now; }
	}
}
