// Stand-in of the Facebook SDK for Unity (not Facebook): called when FB.Init has finished.
namespace Facebook.Unity
{
	public delegate void InitDelegate();
}
