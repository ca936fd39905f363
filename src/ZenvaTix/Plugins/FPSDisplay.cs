/*
 * Shows frame time and frame rate in the top-left corner.
 */
using UnityEngine;

namespace ZenvaTix.Plugins
{
	public class FPSDisplay : MonoBehaviour
	{
		private float deltaTime = 0.0f;

		private void Update()
		{
			// Each frame moves the average 10% toward the latest delta, smoothing the readout.
			deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		}

		private void OnGUI()
		{
			int w = Screen.width, h = Screen.height;
			
			GUIStyle style = new GUIStyle();
			
			// Label height and font size are 2% of screen height.
			Rect rect = new Rect(0, 0, w, h * 2 / 100);
			style.alignment = TextAnchor.UpperLeft;
			style.fontSize = h * 2 / 100;
			style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1f);
			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;
			string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
			GUI.Label(rect, text, style);
		}
	}
}
