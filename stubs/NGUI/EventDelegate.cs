// Stand-in for NGUI's EventDelegate and Localization: a delegate calls its named method on its target with its parameters; Localization reads `key=text` lines from the game's resource Localization.txt, one language only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public class Parameter
	{
		public object value;

		public Parameter() { }
		public Parameter(object val) { value = val; }
	}

	readonly MonoBehaviour target;
	readonly MethodInfo method;

	public Parameter[] parameters;

	public EventDelegate(MonoBehaviour target, string methodName) {
		this.target = target;
		method = StandIn.Method(target.GetType(), methodName);
		if (method == null) throw new MissingMethodException(target.GetType().Name, methodName);
		parameters = new Parameter[method.GetParameters().Length];
		for (int i = 0; i < parameters.Length; i++) parameters[i] = new Parameter();
	}

	// Calls the method unless its target has been destroyed; false when it was not called.
	public bool Execute() {
		if (!target) return false;
		ParameterInfo[] infos = method.GetParameters();
		object[] args = new object[infos.Length];
		for (int i = 0; i < args.Length; i++) {
			object v = parameters[i] == null ? null : parameters[i].value;
			args[i] = v == null || infos[i].ParameterType.IsInstanceOfType(v) ? v : Convert.ChangeType(v, infos[i].ParameterType);
		}
		StandIn.Call(method, target, args);
		return true;
	}

	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public static class Localization
{
	static Dictionary<string, string> texts;

	// The text for key, or the key itself when the file has no such key.
	public static string Get(string key) {
		if (texts == null) {
			TextAsset file = Resources.Load("Localization") as TextAsset;
			if (file == null) return key;
			texts = new Dictionary<string, string>();
			StringReader reader = new StringReader(file.text);
			string line;
			while ((line = reader.ReadLine()) != null) {
				int eq = line.IndexOf('=');
				if (line.StartsWith("#") || eq <= 0) continue;
				texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
			}
		}
		string text;
		return key != null && texts.TryGetValue(key, out text) ? text : key;
	}
}
