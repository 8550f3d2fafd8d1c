using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game console: collects the typed line from Input.inputString and runs the registered
/// command named by its first word, with the rest as arguments. "help" lists each command's help.
/// </summary>
public class KAConsole : KAMonoBase
{
	public int _LinesShown = 10;

	static readonly List<Command> mCommands = new List<Command>();
	static readonly List<string> mLines = new List<string>();
	string mTypedLine = string.Empty;

	public abstract class Command
	{
		string mName;

		public Command(string name)
		{
			mName = name;
		}

		public string pName
		{
			get { return mName; }
		}

		public virtual string Help()
		{
			return mName;
		}

		public abstract void Execute(string[] args);
	}

	/// <summary>
	/// A command registered again under the same name replaces the old one.
	/// </summary>
	public static void AddCommand(Command inCommand)
	{
		mCommands.RemoveAll(c => c.pName.Equals(inCommand.pName, StringComparison.OrdinalIgnoreCase));
		mCommands.Add(inCommand);
	}

	public static void WriteLine(string inLine)
	{
		mLines.Add(inLine);
		Debug.Log(inLine);
	}

	void Update()
	{
		foreach (char c in Input.inputString)
		{
			if (c == '\b')
			{
				if (mTypedLine.Length > 0)
					mTypedLine = mTypedLine.Substring(0, mTypedLine.Length - 1);
			}
			else if (c == '\n' || c == '\r')
			{
				string line = mTypedLine;
				mTypedLine = string.Empty;
				Run(line);
			}
			else
			{
				mTypedLine += c;
			}
		}
	}

	void Run(string inLine)
	{
		string[] words = inLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;

		if (words[0].Equals("help", StringComparison.OrdinalIgnoreCase))
		{
			foreach (Command command in mCommands)
				WriteLine(command.Help());
			return;
		}

		Command found = mCommands.Find(c => c.pName.Equals(words[0], StringComparison.OrdinalIgnoreCase));
		if (found == null)
		{
			WriteLine("Unknown command: " + words[0]);
			return;
		}

		string[] args = new string[words.Length - 1];
		Array.Copy(words, 1, args, 0, args.Length);
		found.Execute(args);
	}

	void OnGUI()
	{
		int first = Mathf.Max(0, mLines.Count - _LinesShown);
		for (int i = first; i < mLines.Count; ++i)
			GUI.Label(new Rect(0, Screen.height - 20 * (mLines.Count - i + 1), Screen.width, 20), mLines[i]);
		GUI.Label(new Rect(0, Screen.height - 20, Screen.width, 20), "> " + mTypedLine);
	}
}
