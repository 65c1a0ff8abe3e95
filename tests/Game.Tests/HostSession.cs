using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

// Runs the host in a load context of its own, so each run starts with the game's statics fresh,
// as a new process of the game would.
public class HostSession : AssemblyLoadContext
{
	static readonly string Dir = Path.GetDirectoryName(typeof(HostSession).Assembly.Location);
	public readonly string PrefsFile;

	public HostSession(string prefsFile = null) : base(true)
	{
		PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
	}

	protected override Assembly Load(AssemblyName name)
	{
		if(name.Name == "Host" || name.Name == "Game" || name.Name == "Stubs")
		{
			return LoadFromAssemblyPath(Path.Combine(Dir, name.Name + ".dll"));
		}
		return null;
	}

	public Type Type(string assembly, string name)
	{
		return LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name, true);
	}

	// Runs a script of host commands with the given options; returns what the host printed.
	public string Run(string script, params string[] options)
	{
		string[] args = new string[options.Length + 2];
		args[0] = "--prefs";
		args[1] = PrefsFile;
		options.CopyTo(args, 2);
		StringWriter output = new StringWriter();
		// The game's random draws (the queue's visitors, the slot machine) the same on every run.
		Type("Stubs", "UnityEngine.Random").GetProperty("seed").SetValue(null, 1);
		MethodInfo run = Type("Host", "Host.Runner").GetMethod("Run");
		run.Invoke(null, new object[] { args, new StringReader(script), output });
		return output.ToString();
	}
}
