// Stand-in for the Unity engine (not rebuilt): values, components and UI that src/ calls, with no physics and no rendering.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color black = new Color (0, 0, 0);
		public static Color red = new Color (1, 0, 0);
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
	}

	public class Material
	{
	}

	public class RuntimeAnimatorController
	{
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
	}

	/// <summary>
	/// Here playing only logs a line and sets isPlaying, a writable field; Unity plays sound and
	/// makes isPlaying read-only.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		void Set (bool playing, string what)
		{
			isPlaying = playing;
			Engine.Write ("sound " + gameObject.name + " " + what);
		}

		public void Play ()
		{
			Set (true, "plays");
		}

		public void Pause ()
		{
			Set (false, "pauses");
		}

		public void UnPause ()
		{
			Set (true, "resumes");
		}

		public void Stop ()
		{
			Set (false, "stops");
		}
	}

	public class MeshRenderer : Behaviour
	{
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
