// Stand-in for UnityEngine's rendering types (the Unity engine is not rebuilt; nothing is drawn):
// cameras project points and rays; renderers, materials, textures, text meshes, lights, line
// renderers and particles keep their state only.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
		public bool orthographic;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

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
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float HalfHeight(float depthAway) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depthAway; }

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
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float half = Screen.height * 0.5f, h = HalfHeight(position.z);
			var local = new Vector3((position.x - Screen.width * 0.5f) / half * h, (position.y - half) / half * h, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position) { return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z)); }
	}

	public class Texture : Object
	{
		public int width, height;
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material() { }
		public Material(Material source) { name = source.name; shader = source.shader; foreach (var p in source.properties) properties[p.Key] = p.Value; }
		public Material(Shader shader) { this.shader = shader; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return properties.TryGetValue("_MainTex_ST", out object v) ? (Vector2)v : Vector2.zero; } set { properties["_MainTex_ST"] = value; } }
		public void SetColor(string property, Color value) { properties[property] = value; }
		public Color GetColor(string property) { return properties.TryGetValue(property, out object v) ? (Color)v : Color.white; }
		public void SetTexture(string property, Texture value) { properties[property] = value; }
		public Texture GetTexture(string property) { return properties.TryGetValue(property, out object v) ? (Texture)v : null; }
		public void SetFloat(string property, float value) { properties[property] = value; }
		public float GetFloat(string property) { return properties.TryGetValue(property, out object v) ? (float)v : 0f; }
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		bool instanced;
		public bool enabled = true;
		public bool castShadows = true, receiveShadows = true;
		public int sortingOrder;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; instanced = false; } }
		public Material[] sharedMaterials { get { return shared; } set { shared = value; instanced = false; } }
		public Material material
		{
			get { Instance(); return shared.Length > 0 ? shared[0] : null; }
			set { shared = new[] { value }; instanced = true; }
		}
		public Material[] materials { get { Instance(); return shared; } set { shared = value; instanced = true; } }
		void Instance()
		{
			if (instanced) return;
			instanced = true;
			shared = System.Array.ConvertAll(shared, m => m == null ? null : new Material(m));
		}
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		readonly List<Vector3> points = new List<Vector3>();
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		public Color startColor, endColor;
		public int positionCount { get { return points.Count; } set { SetVertexCount(value); } }
		public void SetVertexCount(int count)
		{
			while (points.Count < count) points.Add(Vector3.zero);
			if (points.Count > count) points.RemoveRange(count, points.Count - count);
		}
		public void SetPosition(int index, Vector3 position) { if (index >= points.Count) SetVertexCount(index + 1); points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f, lineSpacing = 1f, offsetZ;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Font font;
	}

	public enum LightType { Spot, Directional, Point, Area }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public LightType type = LightType.Point;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
		public bool playOnAwake = true, loop = true, enableEmission = true;
		public float emissionRate = 10f, startSpeed = 5f, startSize = 1f, startLifetime = 5f, duration = 5f;
		public Color startColor = Color.white;
		public int particleCount { get; private set; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
	}
	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public float minEmission, maxEmission;
		public int particleCount { get; private set; }
		public void Emit() { particleCount++; }
		public void Emit(int count) { particleCount += count; }
		public void ClearParticles() { particleCount = 0; }
	}
	public class ParticleAnimator : Component
	{
		public bool autodestruct;
	}
	public class ParticleRenderer : Renderer { }
}
