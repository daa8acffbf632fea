// Stand-in of the Google Play Games plug-in (not Play Games): the client settings handed to PlayGamesPlatform.InitializeInstance, made by its Builder.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

		/// <summary>Makes a configuration.</summary>
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}
