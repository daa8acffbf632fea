/*
 * Adds control to ITweenable: an opaque context object, seeking to an elapsed time, an IEnumerator
 * to wait on until completion, and the target object.
 */
using System.Collections;
using UnityEngine;


namespace Prime31.ZestKit
{
	public interface ITweenControl : ITweenable
	{
		object context
		{
			get;
		}

		void jumpToElapsedTime( float elapsedTime );

		IEnumerator waitForCompletion();

		object getTargetObject();
	}
	
}
