using UnityEngine;

/// <summary>
/// Attaching this script to a camera allows you to specify a source camera, as well as a region transform, to control the region of the screen that camera will render to.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen y grows upward, so bottomRight's y is the rect's bottom edge. For
				// example, tl (100,500) and br (300,200) on a 1000x1000 screen give the rect (0.1,
				// 0.2, 0.2, 0.3).
				Rect rect = new Rect(tl.x / Screen.width,
					br.y / Screen.height,
					(br.x - tl.x) / Screen.width,
					(tl.y - br.y) / Screen.height);

				// Orthographic size follows the height fraction, so a fullSize of 1 and a height
				// of 0.3 give 0.3.
				float size = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else
			{
				// Hiding the top-left marker turns this camera off.
				mCam.enabled = false;
			}
		}
	}
}
