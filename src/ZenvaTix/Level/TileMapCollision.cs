/*
 * Covers the tile map's collidable cells with static BoxCollider2D objects using a greedy scan. It
 * refreshes the map data through TileMap.Awake, walks cells row by row from the bottom-left, and
 * from each cell grows a rectangle rightwards while cells appear in CollidableTiles, cutting its
 * height to the shortest collidable run above any column.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenvaTix.Level
{
	[RequireComponent(typeof(TileMap))]
	public sealed class TileMapCollision : MonoBehaviour
	{
		private TileMap _TileMap;

		public Sprite[] CollidableTiles = new Sprite[0];

		private void Start()
		{
			Build(transform);
		}

		public void Build(Transform transform)
		{
			if (_TileMap == null)
			{
				_TileMap = GetComponent<TileMap>();
			}

			_TileMap.Awake();

			var map = _TileMap.Data;
			var colliders = new List<Rect>();
			for (int y = 0; y < map.Height; ++y)
			{
				for (int x = 0; x < map.Width; ++x)
				{
					Sprite sprite = map[x, y];
					if (sprite != null)
					{
						bool overlap;
						var maxWidth = map.Width - 1;
						var maxHeight = map.Height - 1;
						for (int i = x; i < map.Width; ++i)
						{
							overlap = false;
							foreach (var rect in colliders)
							{
								if (rect.Contains(new Vector2(i, y)))
								{
									overlap = true;
									break;
								}
							}
							if (overlap || Array.IndexOf(CollidableTiles, map[i, y]) == -1)
							{
								maxWidth = i - 1;
								break;
							}
							for (int j = y + 1; j < map.Height; ++j)
							{
								overlap = false;
								foreach (var rect in colliders)
								{
									if (rect.Contains(new Vector2(i, j)))
									{
										overlap = true;
										break;
									}
								}
								// Only rows within the height chosen so far are tested for tile
								// type; overlap with an earlier rectangle cuts the height
								// regardless.
								if (overlap || (maxHeight >= j && Array.IndexOf(CollidableTiles, map[i, j]) == -1))
								{
									maxHeight = j - 1;
									break;
								}
							}
						}
						var width = maxWidth - x + 1;
						var height = maxHeight - y + 1;
						if (width > 0 && height > 0)
						{
							var gameObject = new GameObject("BoxCollider2D");
							var collider2D = gameObject.AddComponent<BoxCollider2D>();
							collider2D.size = new Vector2(width * _TileMap.UnitWidth, height * _TileMap.UnitHeight);
							// Half-size offset puts the box's corner, not its center, at the
							// tile's world position.
							collider2D.offset = 0.5f * collider2D.size;
							gameObject.transform.position = _TileMap.TileToWorld(x + _TileMap.Left, y + _TileMap.Bottom);
							gameObject.transform.parent = transform;
							gameObject.isStatic = true;
							colliders.Add(new Rect(x, y, width, height));
							// Skips the covered columns; the loop's increment moves past them.
							x = maxWidth;
						}
					}
				}
			}
		}
	}
}
