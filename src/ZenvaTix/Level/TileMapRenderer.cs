/*
 * Draws the visible part of the tile map with a pool of hidden Tile objects that grows as needed
 * and is reused each frame. Each Update measures the main camera's view in tiles, adds tiles using
 * Material until there is one per visible cell, finds the map cell under the view's bottom-left
 * corner, and gives each pooled tile its cell's sprite and position. Start must run first to
 * create the pool and find the TileMap.
 */
using System;
using UnityEngine;

namespace ZenvaTix.Level
{
	[RequireComponent(typeof(TileMap))]
	public sealed class TileMapRenderer : MonoBehaviour
	{
		private const int AVERAGE_NUMBER_OF_TILES_ON_SCREEN = 512;

		public Material Material;

		private TileMap _TileMap;

		private Tile[] _ScreenTiles;

		private int _ScreenTileCount;

		public void Start()
		{
			_ScreenTiles = new Tile[AVERAGE_NUMBER_OF_TILES_ON_SCREEN];
			_TileMap = GetComponent<TileMap>();
		}

		private void Update()
		{
			var camera = Camera.main;
			var cameraRect = camera.rect;
			var cameraBottomLeft = camera.ViewportToWorldPoint(new Vector3(cameraRect.min.x, cameraRect.min.y, camera.nearClipPlane));
			var cameraTopRight = camera.ViewportToWorldPoint(new Vector3(cameraRect.max.x, cameraRect.max.y, camera.nearClipPlane));
			// One extra column covers partly visible tiles at the edges: a 3.2-unit view with
			// 0.32-unit tiles needs 11.
			var columns = _TileMap == null ? 0 : Mathf.CeilToInt((cameraTopRight.x - cameraBottomLeft.x) / _TileMap.UnitWidth) + 1;
			var rows = _TileMap == null ? 0 : Mathf.CeilToInt((cameraTopRight.y - cameraBottomLeft.y) / _TileMap.UnitHeight) + 1;
			var needed = columns * rows;
			// Shrinking only lowers the count; surplus tile objects are kept for reuse.
			if (needed < _ScreenTileCount)
			{
				_ScreenTileCount = needed;
			}
			else if (needed > _ScreenTileCount)
			{
				if (needed > _ScreenTiles.Length)
				{
					Array.Resize(ref _ScreenTiles, needed);
				}
				for (int i = _ScreenTileCount; i < needed; ++i)
				{
					var tile = _ScreenTiles[i];
					if (tile == null)
					{
						tile = new GameObject("Tile") { hideFlags = HideFlags.HideInHierarchy }.AddComponent<Tile>();
						tile.SpriteRenderer.sharedMaterial = Material;
						_ScreenTiles[i] = tile;
					}
				}
				_ScreenTileCount = needed;
			}
			var mapOrigin = _TileMap.TileToWorld(_TileMap.Left, _TileMap.Bottom);
			// Floor gives the cell under the view's corner, negative when the view starts left of
			// or below the map.
			var offsetX = Mathf.FloorToInt((cameraBottomLeft.x - mapOrigin.x) / _TileMap.UnitWidth);
			var offsetY = Mathf.FloorToInt((cameraBottomLeft.y - mapOrigin.y) / _TileMap.UnitHeight);
			for (int y = 0; y < rows; ++y)
			{
				for (int x = 0; x < columns; ++x)
				{
					var tile = _ScreenTiles[x + y * columns];
					var tileX = offsetX + x;
					var tileY = offsetY + y;
					if (tileX < 0 || tileX >= _TileMap.Width ||
						tileY < 0 || tileY >= _TileMap.Height)
					{
						// Cells outside the map leave that pooled tile unchanged.
						continue;
					}

					tile.SpriteRenderer.sprite = _TileMap.Data[tileX, tileY];
					tile.Transform.localPosition = _TileMap.TileToWorld(_TileMap.Left + tileX, _TileMap.Bottom + tileY);
				}
			}
		}
	}
}
