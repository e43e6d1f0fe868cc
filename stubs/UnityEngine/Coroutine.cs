// Stand-in for UnityEngine's coroutine types (the Unity engine is not rebuilt): Coroutine and the
// yield instructions that Engine.Frame understands.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Phase { Frame, Fixed, EndOfFrame, Condition }
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly string methodName;
		internal bool done;
		internal Phase waitPhase;
		internal int resumeFrame;
		internal double resumeTime;
		internal Func<bool> waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}
		internal bool Runs(IEnumerator routine) { return stack.Contains(routine); }
		internal bool StillWaiting() { return waitingFor != null && waitingFor(); }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
}
