// Stand-in for Unity's QualitySettings and SystemInfo, and the UnityEngine.UI namespace (src imports it and uses none of its types).
using System;

namespace UnityEngine.UI
{
	internal static class Placeholder
	{
	}
}

namespace UnityEngine
{
	public static class QualitySettings
	{
		// Quality levels are not configurable here: the middle level, "Medium" in Unity's default list.
		public static int GetQualityLevel() { return 2; }
	}

	public static class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }

		// Nothing is rendered, so no shadows.
		public static bool supportsShadows { get { return false; } }
	}
}
