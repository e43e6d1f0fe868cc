// Stand-in for UnityEngine.Animator (the Unity engine is not rebuilt; nothing is animated): keeps
// its parameters and the triggers set; animation events are sent by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftHand = 2, RightHand = 3 }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public bool applyRootMotion;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		/// <summary>A trigger stays set (GetBool reads it) until ResetTrigger, as no state machine consumes it.</summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }

		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
	}
}
