/*
 * Keeps one stack of inactive, hierarchy-hidden instances per configured prefab, prefilled in
 * Start with each item's Quantity. Pop reuses a stacked instance or instantiates a new one when
 * the stack is empty; Push deactivates an object and returns it to the stack for its index.
 * Indexes are positions in Items.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenvaTix.Other
{
	public sealed class PoolManager : MonoBehaviour
	{
		public PoolManagerItem[] Items = new PoolManagerItem[0];

		private Stack<GameObject>[] _Stacks;

		private void Start()
		{
			hideFlags = HideFlags.NotEditable;

			if (Items != null)
			{
				_Stacks = new Stack<GameObject>[Items.Length];
				for (int i = 0; i < Items.Length; ++i)
				{
					var item = Items[i];
					var new_stack = new Stack<GameObject>(item.Quantity);
					for (int j = 0; j < item.Quantity; ++j)
					{
						var game_object = Instantiate(item.Prefab);
						game_object.hideFlags = HideFlags.HideInHierarchy;
						game_object.SetActive(false);
						new_stack.Push(game_object);
					}
					_Stacks[i] = new_stack;
				}
			}
		}

		public void Push(int itemIndex, GameObject gameObject)
		{
			gameObject.hideFlags = HideFlags.HideInHierarchy;
			gameObject.SetActive(false);
			_Stacks[itemIndex].Push(gameObject);
		}

		public GameObject Pop(int itemIndex)
		{
			GameObject game_object;
			var stack = _Stacks[itemIndex];
			if (stack.Count == 0)
			{
				// A fresh instance keeps the prefab's active state.
				game_object = Instantiate(Items[itemIndex].Prefab);
				game_object.hideFlags = HideFlags.HideInHierarchy;
			}
			else
			{
				game_object = stack.Pop();
				game_object.SetActive(true);
			}
			return game_object;
		}

		public void Pop<T>(int itemIndex, out GameObject gameObject, out T component) where T : IPoolObject
		{
			gameObject = Pop(itemIndex);
			component = gameObject.GetComponent<T>();
			// Passes this pool and the index to the component through SetSource.
			component.SetSource(this, itemIndex);
		}
	}
}
