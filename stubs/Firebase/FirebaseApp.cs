// Stand-in of the Firebase SDK (not Firebase): the app's Firebase set-up; here its dependencies are always present.
namespace Firebase
{
	using System.Threading.Tasks;

	public sealed class FirebaseApp
	{
		public static DependencyStatus CheckDependencies()
		{
			return DependencyStatus.Available;
		}

		public static Task FixDependenciesAsync()
		{
			return Task.CompletedTask;
		}
	}
}
