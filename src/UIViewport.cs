using UnityEngine;

/// <summary>
/// Add this to the camera to help sync up the viewport size with the NGUI virtual screen dimensions, and fix orthographic scaling.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera used to project the corner transforms to screen space. Defaults to the main camera.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Optional top-left clip on which to base the viewport.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Optional bottom-right clip on which to base the viewport.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// The multiplier used to determine the full size of the orthographic camera.
	/// </summary>

	public float fullSize = 1f;

	/// <summary>
	/// Camera whose viewport is being fixed. This is the camera on this game object.
	/// </summary>

	Camera mCam;

	/// <summary>
	/// Cache the camera and pick a default source camera.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Calculate the new viewport rect.
	/// </summary>

	void LateUpdate ()
	{
		// Both markers are required; without either one the camera's rect and size are left as
		// they are.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			var br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Normalized rect with a bottom-left origin. On a 1024x768 screen, markers at
			// (256,576) and (768,192) give (0.25, 0.25, 0.5, 0.5).
			var rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// Orthographic size follows the viewport height, so height 0.5 with fullSize 1 gives
			// 0.5.
			var scale = fullSize * rect.height;

			// Assigns only on change, so unchanged frames write nothing.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != scale) mCam.orthographicSize = scale;
		}
	}
}
