namespace elbeRo.Graphs
{
	/// <summary>
	/// The transition a runtime is taking and how far along it is.
	/// </summary>
	public struct TransitionRuntimeInfo
	{
		public ITransition	transition;
		public float		normalizedTime;
	}
}
