// Stand-in of the Google Play Games plug-in (not Play Games): the client settings handed to PlayGamesPlatform.InitializeInstance, made by its Builder.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

		public bool EnableSavedGames { get; private set; }

		/// <summary>Makes a configuration.</summary>
		public class Builder
		{
			private bool enableSavedGames;

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration { EnableSavedGames = this.enableSavedGames };
			}
		}
	}
}
