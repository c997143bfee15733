// Stands in for the Unity engine's sound, animation, camera and physics components: no audio is
// heard, clips are blank, and every collider is a sphere around its object's position.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		float playingUntil = -1;

		public bool isPlaying
		{
			get { return Time.time < playingUntil; }
		}

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip sound)
		{
			if (sound)
			{
				playingUntil = Time.time + sound.length;
			}
		}
	}

	public enum WrapMode
	{
		Default,
		Once,
		Loop
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float weight;
		public float speed = 1;
		public WrapMode wrapMode;
		internal AnimationClip clip = new AnimationClip();
	}

	// A clip the scripts name is a blank placeholder of one second; playing it makes its state the
	// one enabled state, with weight 1.
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state = states.Find(s => s.name == name);
				if (state == null)
				{
					state = new AnimationState();
					state.name = name;
					states.Add(state);
				}
				return state;
			}
		}

		public bool Play(string animation)
		{
			AnimationState playing = this[animation];
			foreach (AnimationState state in states)
			{
				state.enabled = state == playing;
				state.weight = state == playing ? 1 : 0;
			}
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void Stop()
		{
			foreach (AnimationState state in states)
			{
				state.enabled = false;
			}
		}

		public AnimationClip GetClip(string name)
		{
			return this[name].clip;
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}
	}

	public class Camera : Behaviour
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;

		internal static List<Collider> All(GameObject except)
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject gameObj in Host.objects)
			{
				if (gameObj != except && gameObj.activeInHierarchy)
				{
					found.AddRange(gameObj.Own<Collider>().FindAll(c => c.enabled));
				}
			}
			return found;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public GameObject gameObject;
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;

		// Moves its object, keeps it on the ground at y = 0, and tells its object of each enabled
		// collider it then touches.
		public void Move(Vector3 motion)
		{
			Vector3 moved = transform.position + motion;
			isGrounded = moved.y <= 0;
			if (isGrounded)
			{
				moved.y = 0;
			}
			transform.position = moved;
			foreach (Collider other in All(gameObject))
			{
				if (Vector3.Distance(moved, other.transform.position) <= radius + other.radius)
				{
					ControllerColliderHit hit = new ControllerColliderHit();
					hit.collider = other;
					hit.gameObject = other.gameObject;
					gameObject.SendMessage("OnControllerColliderHit", hit);
				}
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// The nearest enabled collider that the ray enters within maxDistance; one holding the
		// origin is passed over.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			hitInfo.distance = maxDistance;
			Vector3 d = direction.normalized;
			foreach (Collider collider in Collider.All(null))
			{
				Vector3 offset = origin - collider.transform.position;
				float b = Vector3.Dot(offset, d);
				float c = Vector3.Dot(offset, offset) - collider.radius * collider.radius;
				float entry = -b - (float)System.Math.Sqrt(System.Math.Max(0, b * b - c));
				if (c > 0 && b * b >= c && entry >= 0 && entry <= hitInfo.distance)
				{
					hitInfo.collider = collider;
					hitInfo.distance = entry;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
