// Stand-in of the Unity engine (not the engine): a camera that renders nothing and keeps the command buffers added to it.
namespace UnityEngine
{
	using System.Collections.Generic;
	using UnityEngine.Rendering;

	public sealed class Camera : Behaviour
	{
		private readonly List<KeyValuePair<CameraEvent, CommandBuffer>> commandBuffers = new List<KeyValuePair<CameraEvent, CommandBuffer>>();

		public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) { this.commandBuffers.Add(new KeyValuePair<CameraEvent, CommandBuffer>(evt, buffer)); }

		public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) { this.commandBuffers.RemoveAll(p => p.Key == evt && p.Value == buffer); }
	}
}
