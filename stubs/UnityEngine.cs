// Stand-in for Unity's engine (UnityEngine), which can't be had here: only the members that the game's
// scripts and the example's host call. The scene is one list of GameObjects; the host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame, the object leaves the scene list
		/// and is deactivated at once.
		/// </summary>
		public static void Destroy(GameObject Target)
		{
			GameObject.Scene.Remove(Target);
			Target.SetActive(false);
		}

		/// <summary>
		/// Unlike Unity, which copies children and the original's active state, this copies only
		/// the object's own components shallowly, and the clone is always active.
		/// </summary>
		public static GameObject Instantiate(GameObject Original, Vector3 Position, Quaternion Rotation)
		{
			GameObject Clone = new GameObject(Original.name+"(Clone)");
			Clone.tag = Original.tag;
			foreach(Component C in Original.Components)
			{
				if(C is Transform){continue;}
				Component Copy = (Component)C.MemberwiseClone();
				Copy.gameObject = Clone;
				Clone.Components.Add(Copy);
			}
			Clone.transform.position = Position;
			Clone.transform.rotation = Rotation;
			return Clone;
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> Scene = new List<GameObject>();
		public List<Component> Components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string Name)
		{
			name = Name;
			transform = AddComponent<Transform>();
			Scene.Add(this);
		}

		// Inactive objects, and everything under them, get no Update, trigger or ray hit.
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes; Unity would also call OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool Value)
		{
			activeSelf = Value;
		}

		public T GetComponent<T>()
		{
			foreach(Component C in Components)
			{
				if(C is T Found){return Found;}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T C = new T();
			C.gameObject = this;
			Components.Add(C);
			return C;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		// The routines the game starts wait for nothing, so each runs to its end at once.
		public void StartCoroutine(IEnumerator Routine)
		{
			while(Routine.MoveNext()){}
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		private Transform Parent;
		private List<Transform> Children = new List<Transform>();

		public Transform parent
		{
			get { return Parent; }
			// Unity keeps the world pose when parent is set and detaches on null; here local
			// position and rotation stay, so the world pose follows the new parent, and null is
			// not handled.
			set { Parent = value; value.Children.Add(this); }
		}

		public Vector3 position
		{
			get { return Parent==null ? localPosition : Parent.position + Parent.rotation*localPosition; }
			set { localPosition = Parent==null ? value : Quaternion.Inverse(Parent.rotation)*(value-Parent.position); }
		}

		public Quaternion rotation
		{
			get { return Parent==null ? localRotation : Parent.rotation*localRotation; }
			set { Quaternion R = value.Normalized(); localRotation = Parent==null ? R : Quaternion.Inverse(Parent.rotation)*R; }
		}

		public Vector3 up { get { return rotation*Vector3.up; } }

		public Transform Find(string Name)
		{
			return Children.Find(C => C.name==Name);
		}

		public void Rotate(float X, float Y, float Z)
		{
			rotation = rotation*Quaternion.Euler(X,Y,Z);
		}

		public void Translate(Vector3 Move)
		{
			position += TransformDirection(Move);
		}

		public Vector3 TransformDirection(Vector3 Direction)
		{
			return rotation*Direction;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float X, float Y)
		{
			x = X;
			y = Y;
		}

		public static Vector2 operator *(Vector2 A, float F) { return new Vector2(A.x*F, A.y*F); }
		public static implicit operator Vector3(Vector2 V) { return new Vector3(V.x, V.y, 0); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float X, float Y, float Z)
		{
			x = X;
			y = Y;
			z = Z;
		}

		public static Vector3 zero { get { return new Vector3(0,0,0); } }
		public static Vector3 up { get { return new Vector3(0,1,0); } }
		public static Vector3 forward { get { return new Vector3(0,0,1); } }
		public float this[int Axis] { get { return Axis==0 ? x : Axis==1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x*x+y*y+z*z); } }
		public Vector3 normalized { get { float M = magnitude; return M>1e-5f ? this/M : zero; } }

		public static Vector3 operator +(Vector3 A, Vector3 B) { return new Vector3(A.x+B.x, A.y+B.y, A.z+B.z); }
		public static Vector3 operator -(Vector3 A, Vector3 B) { return new Vector3(A.x-B.x, A.y-B.y, A.z-B.z); }
		public static Vector3 operator *(Vector3 A, float F) { return new Vector3(A.x*F, A.y*F, A.z*F); }
		public static Vector3 operator /(Vector3 A, float F) { return new Vector3(A.x/F, A.y/F, A.z/F); }
		public static bool operator ==(Vector3 A, Vector3 B) { return (A-B).magnitude<1e-5f; }
		public static bool operator !=(Vector3 A, Vector3 B) { return !(A==B); }
		public override bool Equals(object O) { return O is Vector3 V && this==V; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }
		public override string ToString() { return FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})"); }
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;
		private const float Rad2Deg = (float)(180/Math.PI);

		public Quaternion(float X, float Y, float Z, float W)
		{
			x = X;
			y = Y;
			z = Z;
			w = W;
		}

		public static Quaternion identity { get { return new Quaternion(0,0,0,1); } }

		// Unity turns about z first, then x, then y.
		public static Quaternion Euler(float X, float Y, float Z)
		{
			return Axis(new Vector3(0,1,0),Y)*Axis(new Vector3(1,0,0),X)*Axis(new Vector3(0,0,1),Z);
		}

		private static Quaternion Axis(Vector3 A, float Degrees)
		{
			float S = (float)Math.Sin(Degrees/Rad2Deg/2);
			return new Quaternion(A.x*S, A.y*S, A.z*S, (float)Math.Cos(Degrees/Rad2Deg/2));
		}

		// Faces along Forward with the world's up kept up: a yaw, then a pitch (positive x looks down).
		public static Quaternion LookRotation(Vector3 Forward)
		{
			Vector3 F = Forward.normalized;
			if(F==Vector3.zero){return identity;}
			return Euler(-(float)Math.Asin(F.y)*Rad2Deg, (float)Math.Atan2(F.x,F.z)*Rad2Deg, 0);
		}

		public static Quaternion Inverse(Quaternion Q)
		{
			return new Quaternion(-Q.x, -Q.y, -Q.z, Q.w);
		}

		private static float Dot(Quaternion A, Quaternion B)
		{
			return A.x*B.x + A.y*B.y + A.z*B.z + A.w*B.w;
		}

		public Quaternion Normalized()
		{
			float M = (float)Math.Sqrt(Dot(this,this));
			return M<1e-6f ? identity : new Quaternion(x/M, y/M, z/M, w/M);
		}

		public static float Angle(Quaternion A, Quaternion B)
		{
			float D = Math.Min(Math.Abs(Dot(A.Normalized(),B.Normalized())),1);
			return (float)Math.Acos(D)*2*Rad2Deg;
		}

		public static Quaternion Slerp(Quaternion A, Quaternion B, float T)
		{
			T = Math.Clamp(T,0,1);
			A = A.Normalized();
			B = B.Normalized();
			float D = Dot(A,B);
			if(D<0){B = new Quaternion(-B.x,-B.y,-B.z,-B.w); D = -D;}
			float SA = 1-T, SB = T;
			if(D<0.9995f)
			{
				float Theta = (float)Math.Acos(D);
				SA = (float)(Math.Sin(SA*Theta)/Math.Sin(Theta));
				SB = (float)(Math.Sin(SB*Theta)/Math.Sin(Theta));
			}
			return new Quaternion(A.x*SA+B.x*SB, A.y*SA+B.y*SB, A.z*SA+B.z*SB, A.w*SA+B.w*SB).Normalized();
		}

		public static Quaternion operator *(Quaternion A, Quaternion B)
		{
			return new Quaternion(A.w*B.x + A.x*B.w + A.y*B.z - A.z*B.y,
				A.w*B.y - A.x*B.z + A.y*B.w + A.z*B.x,
				A.w*B.z + A.x*B.y - A.y*B.x + A.z*B.w,
				A.w*B.w - A.x*B.x - A.y*B.y - A.z*B.z);
		}

		public static Vector3 operator *(Quaternion Q, Vector3 V)
		{
			Quaternion R = Q*new Quaternion(V.x, V.y, V.z, 0)*Inverse(Q);
			return new Vector3(R.x, R.y, R.z);
		}
	}

	public static class Mathf
	{
		public static float Sign(float F) { return F>=0 ? 1 : -1; }
		public static float Abs(float F) { return Math.Abs(F); }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed 1 repeats the same numbers every run, whereas Unity seeds differently at
		/// each start.
		/// </summary>
		private static System.Random Generator = new System.Random(1);

		public static int Range(int Min, int Max) { return Generator.Next(Min, Max); }

		public static Vector2 insideUnitCircle
		{
			get
			{
				double Angle = Generator.NextDouble()*2*Math.PI, Radius = Math.Sqrt(Generator.NextDouble());
				return new Vector2((float)(Radius*Math.Cos(Angle)), (float)(Radius*Math.Sin(Angle)));
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object Message) { Console.WriteLine(Message); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1920 by 1080 screen; Unity reports the real display size.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public class Camera : Component
	{
		// A pinhole camera with a 60 degree vertical view: screen pixels from the bottom left.
		public Vector3 WorldToScreenPoint(Vector3 Point)
		{
			Vector3 L = Quaternion.Inverse(transform.rotation)*(Point-transform.position);
			float Focal = Screen.height/2f/(float)Math.Tan(Math.PI/6);
			return new Vector3(Screen.width/2f + L.x/L.z*Focal, Screen.height/2f + L.y/L.z*Focal, L.z);
		}
	}

	public class Rigidbody : Component {}
	public class Collision {}

	// An axis-aligned box around the object's position.
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1,1,1);
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 Origin, Vector3 Direction)
		{
			origin = Origin;
			direction = Direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}

	public static class Physics
	{
		// The nearest active collider that the ray enters within MaxDistance; one it starts inside is
		// not hit.
		public static bool Raycast(Ray R, out RaycastHit Hit, float MaxDistance)
		{
			Hit = new RaycastHit();
			float Nearest = MaxDistance;
			foreach(GameObject G in GameObject.Scene)
			{
				Collider C = G.GetComponent<Collider>();
				if(C==null || !G.activeInHierarchy){continue;}
				Vector3 Min = G.transform.position+C.center-C.size/2, Max = Min+C.size;
				float Enter = 0, Exit = float.MaxValue;
				bool Inside = true;
				for (int i = 0; i < 3; i++)
				{
					float O = R.origin[i], D = R.direction[i];
					if(O<Min[i] || O>Max[i]){Inside = false;}
					if(Math.Abs(D)<1e-8f){if(O<Min[i] || O>Max[i]){Exit = -1;} continue;}
					float T1 = (Min[i]-O)/D, T2 = (Max[i]-O)/D;
					Enter = Math.Max(Enter,Math.Min(T1,T2));
					Exit = Math.Min(Exit,Math.Max(T1,T2));
				}
				if(!Inside && Enter<=Exit && Enter<=Nearest)
				{
					Nearest = Enter;
					Hit.transform = G.transform;
					Hit.point = R.origin+R.direction*Enter;
				}
			}
			return Hit.transform!=null;
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// An empty body: nothing is emitted, unlike Unity.
		/// </summary>
		public void Play() {}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;
	}

	public class Animator : Component
	{
		private Dictionary<string,bool> Bools = new Dictionary<string,bool>();
		public float speed = 1;

		public void SetBool(string Name, bool Value) { Bools[Name] = Value; }
		public override string ToString() { return string.Join(",", Bools.Where(B => B.Value).Select(B => B.Key)); }
	}

	// The speaker: each sound played is its clip's name on a line.
	public class AudioClip : Object {}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip Clip) { Console.WriteLine(Clip.name); }
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string,int> Values = new Dictionary<string,int>();

		public static void SetInt(string Key, int Value) { Values[Key] = Value; }
		/// <summary>
		/// Writes every key as Key=Value to PlayerPrefs.txt in the working folder; Unity keeps them
		/// in a platform-specific store.
		/// </summary>
		public static void Save() { File.WriteAllLines("PlayerPrefs.txt", Values.Select(V => V.Key+"="+V.Value)); }
	}

	public class Texture : Object {}
	public class HideInInspector : Attribute {}
}
