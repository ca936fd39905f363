/*
 * Copies a SpriteRenderer's sprite and color into a serializable struct, and writes such a struct
 * back through a second extension method, so a renderer's look can be stored and later restored by
 * passing GetInfo's result to SetInfo.
 */
using System;
using UnityEngine;

namespace ZenvaTix.Utils
{
    [Serializable]
    public struct SpriteRendererInfo
    {
        public Sprite Sprite;
        public Color Color;
    }

    public static class SpriteRendererExtensions
    {
        public static SpriteRendererInfo GetInfo(this SpriteRenderer spriteRenderer)
        {
            return new SpriteRendererInfo
            {
                Color = spriteRenderer.color,
                Sprite = spriteRenderer.sprite
            };
        }
        public static void SetInfo(this SpriteRenderer spriteRenderer, SpriteRendererInfo spriteRendererInfo)
        {
            spriteRenderer.color = spriteRendererInfo.Color;
            spriteRenderer.sprite = spriteRendererInfo.Sprite;
        }
    }
}
