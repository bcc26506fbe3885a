/*
 * Scales the store list's orthographic camera so that a fixed short side of 854 units matches the
 * screen's aspect ratio. It records the camera's starting position in Start so that resetPosition
 * can move it back.
 */
using UnityEngine;

public class StoreListCameraSprite : MonoBehaviour
{
    private const float defalutScale = 0.0025f;
    private Vector3 defaultPosition;
    private int cameraWidth = 854;
    private int cameraHeight = 480;

    /// <summary>
    /// On a 1920x1080 screen, width is 1080 and height is 1920, so cameraHeight = 854*1920/1080 =
    /// 1518 by integer division, and the orthographic size becomes 759. A zero dimension keeps the
    /// defaults.
    /// </summary>
    private void Awake()
    {
        int width = Mathf.Min(Screen.width, Screen.height);
        int height = Mathf.Max(Screen.width, Screen.height);

        if (width == 0 || height == 0)
        {
            return;
        }

        cameraHeight = cameraWidth * height / width;
        camera.orthographicSize = cameraHeight / 2;
    }

    private void Start()
    {
        // Start runs after Awake, so this captures the position before anything moves the camera.
        defaultPosition = gameObject.transform.position;
    }


    public void resetPosition()
    {
        gameObject.transform.position = defaultPosition;
    }

}
