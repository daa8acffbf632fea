// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// A metrics event to send with AddEvents.
	/// </summary>
	public sealed class MetricsEvent
	{
		public MetricsEvent(MetricsEventDesc desc)
		{
			this.Desc = desc;
		}

		internal MetricsEventDesc Desc { get; private set; }
	}
}
