namespace elbeRo.Singleton
{
	/// <summary>
	/// A plain class singleton: the instance is created on first access.
	/// </summary>
	public abstract class AbstractSingleton<T> : ISingleton
		where T : class, new()
	{
		private static T instance;

		/// <summary>
		/// The one instance, created when first asked for.
		/// </summary>
		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}

				return instance;
			}
		}
	}
}
