/*
 * Checks that a listener added to the EventSystem singleton gets a ScoreEvent, filled in by the
 * lambda, and hears nothing once removed.
 */
namespace Tests.Framework
{
	using elbeRo.EventSystems;
	using elbeRo.EventSystems.Events;
	using Xunit;

	public sealed class EventSystemTests : GameTest
	{
		/// <summary>
		/// -1 means that no event has arrived yet.
		/// </summary>
		private int received = -1;

		[Fact]
		public void ListenerGetsTheEventUntilRemoved()
		{
			EventSystem.Instance.AddListener<ScoreEvent>(this.HandleScoreEvent);
			EventSystem.Instance.SendEvent<ScoreEvent>(e => e.Score = 5);
			Assert.Equal(5, this.received);

			EventSystem.Instance.RemoveListener<ScoreEvent>(this.HandleScoreEvent);
			EventSystem.Instance.SendEvent<ScoreEvent>(e => e.Score = 7);

			// The value is still 5 because the removed handler never saw the 7.
			Assert.Equal(5, this.received);
		}

		private void HandleScoreEvent(ScoreEvent e)
		{
			this.received = e.Score;
		}

		public sealed class ScoreEvent : GameEvent
		{
			public int Score;
		}
	}
}
