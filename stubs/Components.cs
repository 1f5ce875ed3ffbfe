// Stand-in for the Unity engine's components and assets, and UnityEngine.UI's Image, Button and Text: plain values the host sets and reads.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 centerOfMass, velocity;
		public float drag;
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 connectedAnchor;
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm;
		public WheelFrictionCurve sidewaysFriction;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	// An orthographic camera looking along +z over the whole screen.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public Ray ScreenPointToRay(Vector2 position)
		{
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			Vector3 offset = new Vector3((position.x / Screen.width - 0.5f) * width, (position.y / Screen.height - 0.5f) * height, 0);
			return new Ray { origin = transform.position + offset, direction = new Vector3(0, 0, 1) };
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public bool mute;
		public AudioClip clip;
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	// Remembers the clip last played; nothing moves.
	public class Animation : Component
	{
		public AnimationClip clip;
		string playing;
		public void Play(string animation) { playing = animation; }
		public bool IsPlaying(string animation) { return playing == animation; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object { }

	public class Texture2D : Object { }

	// Hit-tests against its pixel inset on the screen.
	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Texture2D texture;
		public bool HitTest(Vector2 screenPosition) { return pixelInset.Contains(screenPosition); }
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Text : Component
	{
		public string text;
	}
}
