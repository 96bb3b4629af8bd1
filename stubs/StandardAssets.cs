// Stand-in for Unity's Standard Assets third-person character: the animator it holds and its waypoint
// walking state, which PlayerManager reads and clears.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public Animator m_Animator;

		void Start()
		{
			m_Animator = GetComponent<Animator>();
		}
	}

	public class ThirdPersonUserControl : MonoBehaviour
	{
		public bool WalkingWaypoints;
		public List<Transform> PlayerWaypoints = new List<Transform>();
	}
}
