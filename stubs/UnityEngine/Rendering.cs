// Stand-in for Unity 4's rendering, animation and audio components and for WWW. There is no
// renderer, mesh or sound device here: these keep the state the scripts set and read. Textures
// decode and encode real PNG/JPEG data through StbImageSharp and StbImageWriteSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum LightShadows { None, Hard, Soft }

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		byte[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 4];
		}

		public bool LoadImage(byte[] data)
		{
			try
			{
				ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				width = image.Width;
				height = image.Height;
				pixels = image.Data;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public byte[] EncodeToPNG()
		{
			var stream = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here. Unity's Shader.Find returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Shader shader;
		public void SetTexture(string propertyName, Texture texture) { if (propertyName == "_MainTex") mainTexture = texture; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;

		public static Camera main
		{
			get
			{
				foreach (var go in Engine.scene)
					if (go.active && go.tag == "MainCamera" && go.Get<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			// A fixed 60 degree vertical field of view is used, while Unity reads the camera's own
			// fieldOfView.
			float tan = (float)Math.Tan(Math.PI / 6);
			var local = new Vector3((position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (position.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public static class RenderSettings
	{
		public static bool fog = true;
		public static Color fogColor, ambientLight;
		public static float fogEndDistance = 300;
		public static Material skybox;
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public float speed = 1, length = 1;
	}

	public class Animation : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] internal AnimationState playing;
		[NonSerialized] float playingTime;

		public AnimationState this[string clip]
		{
			get
			{
				if (!states.TryGetValue(clip, out AnimationState state)) states[clip] = state = new AnimationState { name = clip };
				return state;
			}
		}

		public void Play(string clip) { playing = this[clip]; playingTime = 0; }
		public void CrossFade(string clip) { Play(clip); }
		/// <summary>
		/// No blend happens here: the clip switches at once and fadeLength is ignored. Unity fades
		/// the clip weights over that time.
		/// </summary>
		public void CrossFade(string clip, float fadeLength) { Play(clip); }
		public bool isPlaying { get { return playing != null && playingTime < playing.length; } }
		internal override void Tick(float deltaTime) { if (playing != null) playingTime += deltaTime * playing.speed; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; Engine.Log("sound " + (clip == null ? "" : clip.name)); }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public sealed class WWW
	{
		static readonly HttpClient http = new HttpClient();
		readonly Task<byte[]> download;
		string failure;

		public WWW(string url) { download = Fetch(url); }

		async Task<byte[]> Fetch(string url)
		{
			try
			{
				var uri = new Uri(url);
				if (uri.IsFile) return File.ReadAllBytes(uri.LocalPath);
				HttpResponseMessage response = await http.GetAsync(uri).ConfigureAwait(false);
				if (response.IsSuccessStatusCode) return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			return null;
		}

		internal bool isDone { get { return download.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }

		public Texture2D texture
		{
			get
			{
				var texture = new Texture2D(1, 1);
				if (isDone && download.Result != null) texture.LoadImage(download.Result);
				return texture;
			}
		}
	}
}
