// Stand-in of the Unity engine (not the engine): a Java class; see AndroidJavaObject.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true, new object[0]) { }
	}
}
