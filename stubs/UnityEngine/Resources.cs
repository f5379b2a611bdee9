// Stand-in for UnityEngine.Resources and TextAsset: a prefab the host registered, else PATH.txt under StandIn.ResourceRoot, else a blank placeholder (the game's art and sound are missing); no asset bundles, no typed or async loads.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			GameObject prefab = StandIn.Template(path);
			if (prefab != null) return prefab;
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			string file = Path.Combine(StandIn.ResourceRoot, path + ".txt");
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (File.Exists(file)) o = new TextAsset(File.ReadAllText(file));
			else if (path.StartsWith("Sounds/")) o = new AudioClip();
			else if (!path.Contains("/") || path.StartsWith("Textures/") || path.StartsWith("Flags/") || path.StartsWith("Kits/")) o = new Texture2D(1, 1);
			else {
				StandIn.templating++;
				try { o = new GameObject(name); }
				finally { StandIn.templating--; }
			}
			o.name = name;
			loaded[path] = o;
			return o;
		}
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset(string text) { content = text; }

		public string text { get { return content; } }
	}
}
