namespace Prime31.ZestKit
{
	/// <summary>
	/// T is limited to structs, so tweened values are copied by value rather than shared by
	/// reference.
	/// </summary>
	public interface ITweenTarget<T> where T : struct
	{
		/// <summary>
		/// sets the target to the specified value
		/// </summary>
		/// <param name="value">Value.</param>
		void setTweenedValue( T value );
		
		/// <summary>
		/// gets the value of the target
		/// </summary>
		/// <returns>The tweened value.</returns>
		T getTweenedValue();
		
		/// <summary>
		/// returns the target object
		/// </summary>
		/// <returns>The target object.</returns>
		object getTargetObject();
	}
}
