/*
 * Checks what GameObjectPool does with objects given back to it. A returned object is deactivated
 * and sent its OnReturnedToPool message, and the next Instantiate of that prefab reuses it under
 * the new parent. An object that did not come from the pool is destroyed instead.
 */
namespace Tests.Framework
{
	using elbeRo.Pooling;
	using UnityEngine;
	using Xunit;

	public sealed class GameObjectPoolTests : GameTest
	{
		[Fact]
		public void ReturnedObjectIsReusedUnderTheNewParent()
		{
			GameObject prefab = new GameObject("Item", typeof(PoolItem));
			Transform firstList = new GameObject("First").transform;
			Transform secondList = new GameObject("Second").transform;

			GameObject first = GameObjectPool.Instantiate(prefab, firstList);
			GameObjectPool.ReturnToPool(first);

			Assert.False(first.activeSelf);
			Assert.Equal(1, first.GetComponent<PoolItem>().Returned);

			GameObject second = GameObjectPool.Instantiate(prefab, secondList);

			Assert.Same(first, second);
			Assert.Same(secondList, second.transform.parent);
			Assert.True(second.activeSelf);
			// The pool held only one object, so a further request builds a new one.
			Assert.NotSame(second, GameObjectPool.Instantiate(prefab, secondList));
		}

		[Fact]
		public void ObjectNotFromThePoolIsDestroyed()
		{
			GameObject stray = new GameObject("Stray");

			GameObjectPool.ReturnToPool(stray);
			// Destruction takes effect after the frame, and the destroyed object then converts to
			// false.
			Engine.Frame(0.1f);

			Assert.False(stray);
		}

		public sealed class PoolItem : MonoBehaviour
		{
			public int Returned;

			/// <summary>
			/// Reached by its message name, as no code here calls it.
			/// </summary>
			private void OnReturnedToPool()
			{
				this.Returned++;
			}
		}
	}
}
