// Stands in for the in-game "DebugConsole" plug-in: scripts register cheat commands by name, and
// the host's `console NAME ARGS` runs one and prints what it returns.
using System;
using System.Collections.Generic;

public static class DebugConsole
{
	public delegate object DebugCommand(params string[] args);

	private static readonly Dictionary<string, DebugCommand> commands = new Dictionary<string, DebugCommand>(StringComparer.OrdinalIgnoreCase);

	// A second registration of a name (a scene loaded again) replaces the first.
	public static void RegisterCommand(string commandString, DebugCommand commandCallback)
	{
		commands[commandString] = commandCallback;
	}

	// Runs a typed line "NAME ARG ARG...": the handler gets the words with args[0] the command's
	// name. Returns the handler's answer as text; an unknown name or a failing handler gives a
	// message instead.
	public static string Run(string line)
	{
		string[] args = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (args.Length == 0)
		{
			return "No command given.";
		}
		DebugCommand command;
		if (!commands.TryGetValue(args[0], out command))
		{
			return "Unknown command: " + args[0];
		}
		try
		{
			object result = command(args);
			return result == null ? string.Empty : result.ToString();
		}
		catch (Exception e)
		{
			return "Command " + args[0] + " failed: " + e.GetType().Name + ": " + e.Message;
		}
	}

	// For the host: forget every command (a fresh run).
	public static void Reset()
	{
		commands.Clear();
	}
}
