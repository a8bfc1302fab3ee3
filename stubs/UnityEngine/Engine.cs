// Not Unity's API: the frame driver with which the example and the tests play the engine's part.
// Each Step is one frame: Start for new scripts, Update, due Invokes, then due coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested { get; internal set; }
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static int frame;

		internal class Pending { public MonoBehaviour owner; public string method; public float due; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; public int frame; }

		public static IEnumerable<GameObject> Objects => GameObject.all;

		public static void Step()
		{
			frame++;
			// Each frame here lasts exactly 0.02 s times timeScale, where Unity measures each
			// frame's real duration.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in scripts)
				if (Live(b) && !b.started)
				{
					b.started = true;
					Safely(() => b.Call("Start"));
				}
			foreach (MonoBehaviour b in scripts)
				if (Live(b) && b.started) Safely(() => b.Call("Update"));
			foreach (Pending p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList())
				if (invokes.Remove(p) && !p.owner.destroyed) Safely(() => p.owner.Call(p.method));
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && r.frame < frame && r.due <= Time.time) Advance(r);
			Input.pressed = null;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Step();
		}

		// The key counts as pressed down during the next frame.
		public static void Press(KeyCode key)
		{
			Input.pressed = key;
		}

		public static void Clear()
		{
			foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToList()) g.Kill();
			invokes.Clear();
			routines.Clear();
			Errors.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			QuitRequested = false;
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		// As in Unity, a script's exception is reported and the frame goes on.
		static void Safely(Action call)
		{
			try { call(); }
			catch (Exception e)
			{
				Errors.Add(e);
				Console.WriteLine(e);
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			bool more = false;
			Safely(() => more = r.body.MoveNext());
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			// Any yielded value other than WaitForSeconds resumes the routine on the next frame,
			// whereas Unity waits for a yielded coroutine to finish.
			r.due = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			r.frame = frame;
		}
	}
}
