/*
 * Holds per-scene road, wheel-effect and dust settings, reachable through single, which each Awake
 * overwrites.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneDate : MonoBehaviour
{
		public List<GameObject> roads = new List<GameObject> ();
		public GameObject[] wheelGtoundEffects;
		public bool raiseDust;
		public static SceneDate single;

		void Awake ()
		{
			single = this;
		}
}
