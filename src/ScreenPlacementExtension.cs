/*
 * Places a transform at a named screen anchor, optionally inset by a pixel offset, by converting
 * that screen point to a world point with a camera. The public overloads take either a GameObject
 * or a Transform, and those that omit the camera or offset fill in Camera.main or a zero offset
 * before calling DoScreenPlacement. The depth passed is the target's z distance from the camera,
 * so with a camera facing +z the target keeps its z.
 */
using UnityEngine;

public static class ScreenPlacementExtension
{
    public static void ScreenPlacement(this GameObject target, ScreenPosition position)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }

	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		Vector3 worldPos = Vector3.zero;

		// Example: a camera at z -10 and a target at z 0 give depth 10.
		float depth = - renderingCamera.transform.position.z + target.position.z;
		switch(position)
		{
			case ScreenPosition.UpperLeft:
				// Offset x is measured inward from the named side edge. Offset y runs downward
				// from the top for upper anchors, downward from mid-height for middle rows and
				// upward from the bottom for lower ones. For example, UpperRight with (10,20) on a
				// 1920x1080 screen maps to screen point (1910,1060).
				worldPos = renderingCamera.ScreenToWorldPoint (new Vector3 (pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, depth));
				break;
			case ScreenPosition.UpperMiddle:
                // Middle columns add offset x to the right of Screen.width/2, which uses integer
                // division, so an odd width of 1081 centers at 540.
                worldPos = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width/2) + pixelsFromEdge.x , Screen.height - pixelsFromEdge.y, depth));
				break;
			case ScreenPosition.UpperRight:
                worldPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, depth));
				break;
			case ScreenPosition.Left:
                worldPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, (Screen.height / 2) - pixelsFromEdge.y, depth));
				break;
			case ScreenPosition.Middle:
                worldPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, depth));
				break;
			case ScreenPosition.Right:
                worldPos = renderingCamera.ScreenToWorldPoint(new Vector3( Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, depth));
				break;
			case ScreenPosition.LowerLeft:
				worldPos = renderingCamera.ScreenToWorldPoint (new Vector3 (pixelsFromEdge.x, pixelsFromEdge.y, depth));
				break;
			case ScreenPosition.LowerMiddle:
                worldPos = renderingCamera.ScreenToWorldPoint(new Vector3( Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, depth));
				break;
			case ScreenPosition.LowerRight:
                worldPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, depth));
				break;
		}

		// A position that matches no case leaves worldPos at zero, so the target moves to the
		// world origin.
		target.transform.position = worldPos;
	}
}
