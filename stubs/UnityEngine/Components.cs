// Stand-in for Unity's UnityEngine components: renderers, colliders, camera, sound and particles hold their values;
// AudioSource and ParticleSystem play for their length in the host's frames.
using UnityEngine.Rendering;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public string sortingLayerName;
	}

	public class LineRenderer : Renderer {
		readonly Vector3[] positions = new Vector3[2];
		public Material material;
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public ShadowCastingMode shadowCastingMode;
		public bool receiveShadows;
		public int numCapVertices;
		public string sortingLayerName;
		public int sortingOrder;
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Camera : Component {
		const float ScreenWidth = 1024f, ScreenHeight = 768f;
		public float orthographicSize = 5f;

		// Orthographic: the screen's height spans twice orthographicSize, centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float unit = 2f * orthographicSize / ScreenHeight;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - ScreenWidth / 2f) * unit, c.y + (p.y - ScreenHeight / 2f) * unit, c.z + p.z);
		}
	}

	public class BoxCollider2D : Component {
		public Vector2 size = new Vector2(1f, 1f);
	}

	public class PolygonCollider2D : Component {
		public bool usedByComposite;
	}

	public class CompositeCollider2D : Component {
		public enum GeometryType { Outlines, Polygons }
		public GeometryType geometryType;
	}

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody2D : Component {
		public RigidbodyType2D bodyType;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		float endsAt = -1f;
		public bool isPlaying { get { return endsAt >= 0f && Time.time < endsAt; } }
		public void Play() { endsAt = Time.time + (clip == null ? 0f : clip.length); }
		public void Stop() { endsAt = -1f; }
	}

	public class ParticleSystem : Component {
		public float duration = 1f;
		float endsAt = -1f;
		public void Play() { endsAt = Time.time + duration; }
		/// <summary>
		/// Alive exactly until duration has passed, unlike Unity, which also counts live particles.
		/// </summary>
		public bool IsAlive() { return Time.time < endsAt; }
	}
}
