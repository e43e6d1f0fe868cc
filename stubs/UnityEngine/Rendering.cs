// Stand-in for UnityEngine's rendering types (the Unity engine is not rebuilt; nothing is drawn):
// cameras project points and rays; renderers, materials, textures, text meshes, lights, line
// renderers and particles keep their state only.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;

		/// <summary>The enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float HalfHeight(float depthAway) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depthAway; }

		/// <summary>
		/// Rays start at the camera position, or on its local z = 0 plane when orthographic, while
		/// Unity starts them on the near clip plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float half = Screen.height * 0.5f;
			float x = (position.x - Screen.width * 0.5f) / half, y = (position.y - half) / half;
			if (orthographic)
				return new Ray(transform.TransformPoint(new Vector3(x * orthographicSize, y * orthographicSize, 0)), transform.forward);
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x * HalfHeight(1f), y * HalfHeight(1f), 1f)));
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float half = Screen.height * 0.5f, h = HalfHeight(local.z);
			return new Vector3(Screen.width * 0.5f + local.x / h * half, half + local.y / h * half, local.z);
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { name = source.name; foreach (var p in source.properties) properties[p.Key] = p.Value; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string property, Texture value) { properties[property] = value; }
		public Texture GetTexture(string property) { return properties.TryGetValue(property, out object v) ? (Texture)v : null; }
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		bool instanced;
		public bool enabled = true;
		public Material material
		{
			get { Instance(); return shared.Length > 0 ? shared[0] : null; }
			set { shared = new[] { value }; instanced = true; }
		}
		void Instance()
		{
			if (instanced) return;
			instanced = true;
			// The copies keep the source name, while Unity appends " (Instance)" to an instanced
			// material's name.
			shared = System.Array.ConvertAll(shared, m => m == null ? null : new Material(m));
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class Light : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { Play(true); }
		/// <summary>
		/// withChildren is ignored and isPlaying stays true until Stop, while Unity also plays
		/// child systems and clears isPlaying when a non-looping system ends.
		/// </summary>
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; }
	}
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
	public class ParticleAnimator : Component
	{
		public bool autodestruct;
	}
}
