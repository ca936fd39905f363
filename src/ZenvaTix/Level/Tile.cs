/*
 * Caches its transform, game object and sprite renderer in fields on Awake.
 */
using UnityEngine;

namespace ZenvaTix.Level
{
	[RequireComponent(typeof(SpriteRenderer))]
	public sealed class Tile : MonoBehaviour
	{
		public Transform Transform;

		public GameObject GameObject;

		public SpriteRenderer SpriteRenderer;

		private void Awake()
		{
			Transform = transform;
			GameObject = gameObject;
			SpriteRenderer = GetComponent<SpriteRenderer>();
		}
	}
}
