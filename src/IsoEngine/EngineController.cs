using System;
using System.Collections.Generic;
using UnityEngine;

namespace IsoEngine
{
	/// <summary>
	/// The isometric engine over the scene.
	/// </summary>
	public class EngineController : MonoBehaviour
	{
		public class MainThreadTask
		{
			private readonly Action action;

			public MainThreadTask(Action action)
			{
				this.action = action;
			}

			public void Run()
			{
				action();
			}
		}

		public CameraController MainCamera;
		private readonly List<MainThreadTask> tasks = new List<MainThreadTask>();

		/// <summary>
		/// Queues the task for the engine's next frame.
		/// </summary>
		public void AddTask(MainThreadTask task)
		{
			tasks.Add(task);
		}

		void Update()
		{
			List<MainThreadTask> due = new List<MainThreadTask>(tasks);
			tasks.Clear();
			foreach (MainThreadTask task in due)
				task.Run();
		}
	}
}
