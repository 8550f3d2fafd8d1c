/*
 * Exposes static methods that accept an app key, event names and string attribute maps; every body
 * is empty, so each call returns without doing anything.
 */
using System.Collections.Generic;


namespace Prime31.MetroLocalytics
{
	public static class MetroLocalytics
	{
		public static void init( string appKey ) {}
		public static void open() {}
		public static void upload() {}
		public static void close() {}
		public static void tagEvent( string eventName ) {}
		public static void tagEvent( string eventName, Dictionary<string,string> attributes ) {}
	}
}
