// Stand-in for Unity's cameras, renderers, materials, shaders, textures, particles and legacy GUI elements: they keep the values set on them and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1 }
}

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		internal static readonly List<Camera> all = new List<Camera>();

		public float fieldOfView = 60f;

		public Camera() { all.Add(this); }

		float TanHalfFov { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		// A ray from the camera through a screen pixel (0,0 bottom left), for a perspective camera.
		public Ray ScreenPointToRay(Vector3 position) {
			float sx = Screen.width > 0 ? position.x / Screen.width * 2f - 1f : 0f;
			float sy = Screen.height > 0 ? position.y / Screen.height * 2f - 1f : 0f;
			Vector3 local = new Vector3(sx * TanHalfFov * Aspect, sy * TanHalfFov, 1f);
			// The ray starts at the camera's position here; Unity starts it on the near clip
			// plane.
			return new Ray(transform.position, transform.rotation * local);
		}

		// Whether a point is inside this camera's view (near plane 0.3, no far plane).
		internal bool Sees(Vector3 point) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			if (local.z < 0.3f) return false;
			return Math.Abs(local.x / local.z) <= TanHalfFov * Aspect && Math.Abs(local.y / local.z) <= TanHalfFov;
		}
	}

	public class Renderer : Component
	{
		Material _material;
		Material[] _materials;

		public bool enabled = true;
		public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;

		public Material material {
			// A renderer with no material gets a new blank one named after its object, where Unity
			// returns a copy of the shared material.
			get { if (_material == null) _material = new Material { name = name }; return _material; }
			set { _material = value; }
		}

		public Material[] materials {
			get { return _materials ?? new Material[] { material }; }
			set { _materials = value; }
		}

		// Visible while enabled, on an active object, and inside the view of an enabled camera on an active object.
		public bool isVisible {
			get {
				if (!enabled || !gameObject.activeInHierarchy) return false;
				Camera.all.RemoveAll(delegate (Camera c) { return !c; });
				foreach (Camera c in Camera.all)
					if (c.enabled && c.gameObject.activeInHierarchy && c.Sees(transform.position)) return true;
				return false;
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here; Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public int width;
		public int height;
		Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }

		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Shader shader;

		public Texture mainTexture {
			get { object t; return properties.TryGetValue("_MainTex", out t) ? (Texture)t : null; }
			set { properties["_MainTex"] = value; }
		}

		public void SetColor(string name, Color value) { properties[name] = value; }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { properties[name + "_Offset"] = value; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Stop() { isPlaying = false; }
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
	}
}
