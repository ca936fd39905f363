/*
 * Maps child sprite renderers onto an integer tile grid and packs their sprites into one flat
 * array. A tile coordinate comes from rounding a world offset from this transform by the unit
 * size, which Initialized derives from tile pixels and pixels-per-unit. The inclusive
 * Left/Bottom/Right/Top bounds are reset to extremes, grown per tile, then fixed to an empty range
 * if no tile was seen. Editor methods keep live renderers in EditorData by row then column. Bake
 * stores sprites row-major from the bottom-left cell and can destroy the renderers; Unbake
 * recreates them and clears the array.
 */
using System.Collections.Generic;
using ZenvaTix.Utils;
using UnityEngine;

namespace ZenvaTix.Level
{
	public sealed class TileMap : MonoBehaviour
	{
		private const int AVERAGE_TILEMAP_SIZE = 4096;

		public int TileWidth = 32;

		public int TileHeight = 32;

		public float PixelsToUnits = 100;

		/// <summary>
		/// Zero while not initialized; WorldToTile and TileToWorld scale by these values.
		/// </summary>
		public float UnitWidth;

		public float UnitHeight;

		public int Left;

		public int Bottom;

		/// <summary>
		/// Right and Top are inclusive, so -1 with Left and Bottom at 0 gives a width and height of
		/// zero.
		/// </summary>
		public int Right = -1;

		public int Top = -1;

		/// <summary>
		/// Row-major from the bottom-left cell at index (x - Left) + (y - Bottom) * Width; null
		/// entries are empty cells.
		/// </summary>
		public Sprite[] BakedData;

		public Map<Sprite> Data;

		#region EditorStuff

		public int SelectedTool = 1;

		public int BrushWidth = 1;

		public int BrushHeight = 1;

		public int TileXCount = 4;

		public Dictionary<int, Dictionary<int, SpriteRenderer>> EditorData = new Dictionary<int, Dictionary<int, SpriteRenderer>>(2048);

		#endregion

		public bool Initialized
		{
			get { return UnitWidth > 0 && UnitHeight > 0; }
			// Setting true derives unit size, e.g. 32 pixels at 100 pixels per unit gives 0.32
			// world units; setting false zeroes both.
			set
			{
				if (value)
				{
					UnitWidth = TileWidth / PixelsToUnits;
					UnitHeight = TileHeight / PixelsToUnits;
				}
				else
				{
					UnitWidth = 0;
					UnitHeight = 0;
				}
			}
		}

		public int Width
		{
			// Inclusive bounds: Left 2 and Right 5 give a width of 4.
			get { return Right - Left + 1; }
		}

		public int Height 
		{
			get { return Top - Bottom + 1; }
		}

		public bool IsBaked
		{
			get { return BakedData != null && BakedData.Length > 0; }
		}

		public void WorldToTile(Vector3 position, out int x, out int y)
		{
			var worldOrigin = transform.position;
			// Rounds to the nearest tile, so a tile owns positions within half a unit of its
			// multiple of the unit size.
			x = Mathf.RoundToInt((position.x - worldOrigin.x) / UnitWidth);
			y = Mathf.RoundToInt((position.y - worldOrigin.y) / UnitHeight);
		}

		public void WorldToTile(float positionX, float positionY, out int x, out int y)
		{
			var worldOrigin = transform.position;
			x = Mathf.RoundToInt((positionX - worldOrigin.x) / UnitWidth);
			y = Mathf.RoundToInt((positionY - worldOrigin.y) / UnitHeight);
		}
		
		public void MouseCursorToTile(Vector3 mousePosition, Camera camera, out int x, out int y)
		{
			// Y is mirrored against the camera's pixel height before conversion, and the half-tile
			// shift makes rounding act like a floor: 0.9 units maps to tile 0 here but to tile 1
			// in WorldToTile.
			mousePosition.y = camera.pixelHeight - mousePosition.y;
			mousePosition = camera.ScreenToWorldPoint(mousePosition);
			var worldOrigin = transform.position;
			x = Mathf.RoundToInt((mousePosition.x - worldOrigin.x - 0.5f * UnitWidth) / UnitWidth);
			y = Mathf.RoundToInt((mousePosition.y - worldOrigin.y - 0.5f * UnitHeight) / UnitHeight);
		}

		public Vector3 TileToWorld(int x, int y)
		{
			var result = transform.position;
			result.x += x * UnitWidth;
			result.y += y * UnitHeight;
			return result;
		}

		private void InvalidateDimensions()
		{
			// Extremes make the first ExpandDimensions call set all four bounds to that tile.
			Left = int.MaxValue;
			Bottom = int.MaxValue;
			Right = int.MinValue;
			Top = int.MinValue;
		}

		private void ExpandDimensions(int x, int y)
		{
			if (x < Left)
			{
				Left = x;
			}
			if (x > Right)
			{
				Right = x;
			}
			if (y < Bottom)
			{
				Bottom = y;
			}
			if (y > Top)
			{
				Top = y;
			}
		}

		private void ValidateDimensions()
		{
			// Left still at int.MaxValue means no tile was seen, so the bounds fall back to the
			// empty 0..-1 range.
			if (Left == int.MaxValue)
			{
				Left = 0;
				Bottom = 0;
				Right = -1;
				Top = -1;
			}
		}

		#region EditorStuff

		private Dictionary<int, SpriteRenderer> EditorGetRow(int y)
		{
			Dictionary<int, SpriteRenderer> row;
			if (!EditorData.TryGetValue(y, out row))
			{
				row = new Dictionary<int, SpriteRenderer>(2048);
				EditorData[y] = row;
			}
			return row;
		}

		public void EditorIndexTiles()
		{
			EditorData.Clear();
			var renderers = new List<SpriteRenderer>(AVERAGE_TILEMAP_SIZE);
			GetComponentsInChildren(true, renderers);
			InvalidateDimensions();
			for (int i = 0; i < renderers.Count; i++)
			{
				var renderer = renderers[i];
				int x, y;
				WorldToTile(renderer.transform.position, out x, out y);
				ExpandDimensions(x, y);
				EditorGetRow(y)[x] = renderer;
			}
			ValidateDimensions();
		}

		public void EditorSetTileAt(int x, int y, Sprite tileInfo)
		{
			// Bounds only grow here; they shrink only on erase or reindexing.
			ExpandDimensions(x, y);
			var row = EditorGetRow(y);
			SpriteRenderer renderer;
			if (!row.TryGetValue(x, out renderer))
			{
				var gameObject = new GameObject(string.Format("Tile {0} {1}", y, x));
				renderer = gameObject.AddComponent<SpriteRenderer>();
				renderer.transform.parent = transform;
				renderer.transform.position = TileToWorld(x, y);
				row[x] = renderer;
			}
			renderer.sprite = tileInfo;
		}

		public void EditorEraseTileAt(int x, int y)
		{
			Dictionary<int, SpriteRenderer> row;
			SpriteRenderer renderer;
			if (EditorData.TryGetValue(y, out row) && row.TryGetValue(x, out renderer))
			{
				DestroyImmediate(renderer.gameObject);
				row.Remove(x);
				// Erasing can shrink the bounds, so they are rebuilt from every remaining tile's
				// position.
				InvalidateDimensions();
				// Recalc bounds
				foreach (var rowPair in EditorData)
				{
					foreach (var tile in rowPair.Value)
					{
						WorldToTile(tile.Value.transform.position, out x, out y);
						ExpandDimensions(x, y);
					}
				}
				ValidateDimensions();
			}
		}

		#endregion

		public void Awake()
		{
			// Bakes and destroys the child renderers unless already baked, then hands the array
			// with Width and Height to Map.
			Bake(true);
			Data = new Map<Sprite>(Width, Height, BakedData);
		}

		public void Bake(bool destroy)
		{
			// Existing baked data is kept; Unbake must run first to rebuild from renderers.
			if (!IsBaked)
			{
				var renderers = new List<SpriteRenderer>(AVERAGE_TILEMAP_SIZE);
				GetComponentsInChildren(true, renderers);
				InvalidateDimensions();
				// The first pass only measures bounds so the array can be sized before the second
				// pass fills it.
				for (int i = 0; i < renderers.Count; i++)
				{
					var renderer = renderers[i];
					int x, y;
					WorldToTile(renderer.transform.position, out x, out y);
					ExpandDimensions(x, y);
				}
				ValidateDimensions();
				if (Width > 0 && Height > 0)
				{
					BakedData = new Sprite[Width * Height];
					for (int i = 0; i < renderers.Count; i++)
					{
						var renderer = renderers[i];
						int x, y;
						WorldToTile(renderer.transform.position, out x, out y);
						// With Left -2, Bottom 1 and Width 5, tile (0, 3) goes to index 2 + 2 * 5
						// = 12.
						BakedData[(x - Left) + (y - Bottom) * Width] = renderer.sprite;
						if (destroy)
						{
							// Destroy during play; DestroyImmediate in edit mode.
							if (Application.isPlaying)
							{
								Destroy(renderer.gameObject);
							}
							else
							{
								DestroyImmediate(renderer.gameObject);
							}
						}
					}
				}
			}
		}

		public void Unbake()
		{
			if (IsBaked)
			{
				for (int i = 0; i < BakedData.Length; i++)
				{
					// Inverts the bake index: with Width 5, Left -2 and Bottom 1, index 12 gives x
					// 0 and y 3.
					var x = i % Width + Left;
					var y = i / Width + Bottom;
					var sprite = BakedData[i];
					if (sprite != null)
					{
						var gameObject = new GameObject(string.Format("Tile {0} {1}", y, x));
						var renderer = gameObject.AddComponent<SpriteRenderer>();
						renderer.sprite = sprite;
						renderer.transform.parent = transform;
						renderer.transform.position = TileToWorld(x, y);
					}
				}
				// Clearing makes IsBaked false, so a later Bake reads the recreated renderers.
				BakedData = null;
			}
		}
	}
}
