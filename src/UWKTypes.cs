/*
 * Declares delegate signatures for web view events, such as load progress, title and URL changes,
 * JavaScript messages, results and console output. It also declares native callbacks, a key event
 * structure and key modifier flags. Delegates marked Cdecl have the calling convention needed to
 * be passed to native code as function pointers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// The calling convention must match the native caller, or arguments are read wrongly when it
/// invokes the delegate.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void AsyncMessageDelegate(uint id, string value);

public delegate void ContentSizeChangedDelegate(UWKWebView view, int width, int heights);

public delegate void JSConsoleDelegate(UWKWebView view, string message, int line, string source);

public delegate void JSEvalDelegate(string value);

public delegate void JSMessageReceivedDelegate(UWKWebView view, string message, string json, Dictionary<string, object> values);

public delegate void JSResultDelegate(UWKWebView view, uint id, string result);

public delegate void LoadFinishedDelegate(UWKWebView view);

public delegate void LoadProgressDelegate(UWKWebView view, int progress);

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void LogCallbackDelegate(string message, int level);

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void LogErrorDelegate(string message, bool fatal);

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void ProcessMessageDelegate(IntPtr pcmd);

public delegate void RequestNewViewDelegate(UWKWebView view, string url);

public delegate void TitleChangedDelegate(UWKWebView view, string title);

public delegate void URLChangedDelegate(UWKWebView view, string url);

/// <summary>
/// Structs default to sequential layout, so the four fields keep this order in memory.
/// </summary>
public struct UnityKeyEvent
{
	public uint Type;
	public uint Modifiers;
	public uint KeyCode;
	public uint Character;
}

/// <summary>
/// Each value is a distinct bit, so modifiers combine with bitwise OR; for example Shift and
/// Control together give 3.
/// </summary>
[Flags]
internal enum UnityKeyModifiers
{
	Shift = 1,
	Control = 2,
	Alt = 4,
	CommandWin = 8,
	Numeric = 16,
	CapsLock = 32,
	FunctionKey = 64,
}
