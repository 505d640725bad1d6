// Engine stand-in (not Unity): the built-in components and assets the project touches. Nothing is
// rendered, played or simulated; they hold what the project sets and reads.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		/// <summary>The first enabled camera in the scene tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>x and y are viewport fractions, z the distance along the camera's forward.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
			Vector3 local = new Vector3((position.x * 2 - 1) * halfHeight * aspect, (position.y * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
		}
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1;
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public sealed class AudioSource : Behaviour
	{
	}

	public sealed class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		private Material shared;

		public Material material
		{
			get { return shared ?? (shared = new Material()); }
			set { shared = value; }
		}
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public sealed class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public sealed class Mesh : Object
	{
		private Vector3[] points = new Vector3[0];

		/// <summary>A copy each way, as in the engine.</summary>
		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}

		public void RecalculateBounds()
		{
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;

		/// <summary>Stand-in-only: the host makes the contacts of a collision.</summary>
		public ContactPoint(Vector3 point, Vector3 normal)
		{
			this.point = point;
			this.normal = normal;
		}
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;

		/// <summary>Stand-in-only: the host makes a collision to send as OnCollisionEnter.</summary>
		public Collision(Collider collider, params ContactPoint[] contacts)
		{
			this.collider = collider;
			this.contacts = contacts;
		}
	}

	public class Texture : Object
	{
	}

	public enum TextureFormat
	{
		RGB24
	}

	/// <summary>A blank placeholder: no pixels are kept.</summary>
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			return new byte[0];
		}
	}

	public sealed class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class Font : Object
	{
	}

	public enum FontStyle
	{
		Normal,
		Bold
	}

	public static class LayerMask
	{
		private static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		/// <summary>The built-in layers, then each new name on the next user layer, as a project's tag manager would list them.</summary>
		public static int NameToLayer(string layerName)
		{
			if (!layers.Contains(layerName))
			{
				layers.Add(layerName);
			}
			return layers.IndexOf(layerName);
		}
	}
}
