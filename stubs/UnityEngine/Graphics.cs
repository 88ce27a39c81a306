// Stand-in for the Unity engine's graphics and audio types (UnityEngine). Textures hold real pixels (PNG in
// and out through StbImageSharp / StbImageWriteSharp); meshes, materials, shaders and renderers hold what is
// set on them; nothing is drawn, since a renderer is not rebuilt. The camera is orthographic and does the
// real screen-to-world arithmetic. Audio sources keep the clip and say what they play.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color32[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		/// <summary>
		/// The format and mipmap arguments are ignored in this stub: every texture keeps four 8-bit
		/// channels, whereas Unity stores the requested format, so an RGB24 texture there holds no
		/// alpha.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			m_Pixels = new Color32[width * height];
			for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = new Color32(255, 255, 255, 255);
		}

		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return m_Pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color c)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = c;
		}
		public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }
		public Color32[] GetPixels32(int miplevel) { return GetPixels32(); }
		public Color[] GetPixels(int x, int y, int w, int h)
		{
			Color[] block = new Color[w * h];
			for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) block[j * w + i] = GetPixel(x + i, y + j);
			return block;
		}
		public void SetPixels(int x, int y, int w, int h, Color[] colors)
		{
			for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]);
		}
		/// <summary>
		/// Apply does nothing in this stub; in Unity it uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }

		/// <summary>Reads the screen into the texture: nothing is drawn, so the screen is blank (white).</summary>
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, false); }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.white);
		}

		/// <summary>Decodes a PNG or JPEG; rows are flipped, since Unity's first row is the bottom one.</summary>
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult image;
			try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			width = image.Width;
			height = image.Height;
			m_Pixels = new Color32[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = ((height - 1 - y) * width + x) * 4;
					m_Pixels[y * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = m_Pixels[y * width + x];
					int i = ((height - 1 - y) * width + x) * 4;
					data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b; data[i + 3] = c.a;
				}
			using (MemoryStream stream = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The rect and pivot are ignored in this stub, unlike Unity, where the sprite shows
			// only that part of the texture and is placed around that pivot.
			return new Sprite { texture = texture, name = texture == null ? "" : texture.name };
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// This stub returns a new shader for any name, whereas Unity's Shader.Find returns null
		/// when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, object> m_Properties = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source) { shader = source.shader; name = source.name; m_Properties = new Dictionary<string, object>(source.m_Properties); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string n, Color c) { m_Properties[n] = c; }
		public Color GetColor(string n) { return m_Properties.TryGetValue(n, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string n, float f) { m_Properties[n] = f; }
		public void SetVector(string n, Vector4 v) { m_Properties[n] = v; }
		public void SetTexture(string n, Texture t) { m_Properties[n] = t; }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; tangents = new Vector4[0]; uv = new Vector2[0]; uv2 = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void Optimize() { }

		public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> v = new List<Vector3>(), n = new List<Vector3>();
			List<Vector2> u = new List<Vector2>(), u2 = new List<Vector2>();
			List<Color> c = new List<Color>();
			List<Vector4> tg = new List<Vector4>();
			List<int> t = new List<int>();
			foreach (CombineInstance ci in combine)
			{
				int offset = v.Count;
				v.AddRange(useMatrices ? ci.mesh.vertices.Select(p => ci.transform.MultiplyPoint3x4(p)) : ci.mesh.vertices);
				n.AddRange(ci.mesh.normals); u.AddRange(ci.mesh.uv); u2.AddRange(ci.mesh.uv2); c.AddRange(ci.mesh.colors); tg.AddRange(ci.mesh.tangents);
				t.AddRange(ci.mesh.triangles.Select(i => i + offset));
			}
			vertices = v.ToArray(); normals = n.ToArray(); uv = u.ToArray(); uv2 = u2.ToArray(); colors = c.ToArray(); tangents = tg.ToArray(); triangles = t.ToArray();
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public Color backgroundColor = Color.black;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				Camera[] cameras = (Camera[])FindObjectsOfType(typeof(Camera));
				// Unity's Camera.main takes the first enabled camera tagged MainCamera; this stub
				// also accepts a camera named Main Camera, and otherwise falls back to any camera.
				return cameras.FirstOrDefault(c => c.tag == "MainCamera" || c.gameObject.name == "Main Camera") ?? cameras.FirstOrDefault();
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Screen pixels (origin bottom left) to world units, looking down +z.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), Vector3.forward);
		}

		/// <summary>
		/// Render draws nothing in this stub, whereas Unity renders the camera's view, into
		/// targetTexture when one is set.
		/// </summary>
		public void Render() { }
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Material material = new Material((Shader)null);
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	public class MeshCollider : Component { }

	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// This stub sets isPlaying only for a looping clip, so a one-shot clip counts as ended
			// at once; in Unity isPlaying stays true while any clip is playing.
			isPlaying = loop;
			Engine.Print("audio: play " + (clip == null ? "(none)" : clip.name) + (loop ? " (loop)" : "") + " volume " + volume.ToString("0.##"));
		}

		public void Stop()
		{
			if (isPlaying) Engine.Print("audio: stop " + (clip == null ? "(none)" : clip.name));
			isPlaying = false;
		}
	}
}
