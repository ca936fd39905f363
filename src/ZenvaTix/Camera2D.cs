using UnityEngine;

namespace ZenvaTix
{
    /// <summary>
    /// Keeps an orthographic camera at PixelsToUnits pixels per world unit and fades the screen
    /// to FadeColor.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public sealed class Camera2D : MonoBehaviour
    {
        /// <summary>
        /// Drawn over the whole screen while its alpha is above 0.
        /// </summary>
        public Color FadeColor = new Color(0, 0, 0, 0);

        /// <summary>
        /// How many screen pixels one world unit takes.
        /// </summary>
        public float PixelsToUnits = 100;

        private Camera _Camera;

        private void Awake()
        {
            _Camera = GetComponent<Camera>();
            LateUpdate();
        }

        /// <summary>
        /// Runs after the listeners' updates, so a new scale shows in the same frame.
        /// </summary>
        private void LateUpdate()
        {
            // The screen is 2 x orthographicSize units high, e.g. 360 pixels at 18 pixels per
            // unit gives a size of 10.
            _Camera.orthographicSize = _Camera.pixelHeight / (2 * PixelsToUnits);
        }

        private void OnGUI()
        {
            if (FadeColor.a > 0)
            {
                GUI.color = FadeColor;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
                GUI.color = Color.white;
            }
        }
    }
}
