/*
 * Sizes the scene camera for the screen's aspect ratio from a short side of 800 units, which can
 * be changed in the inspector; a 1920x1080 screen gives 1422, so the orthographic size is 711.
 */
using UnityEngine;

public class StoreSceneControlSprite : MonoBehaviour
{
    
    public int cameraWidth = 800;
    public int cameraHeight = 480;
    
    private void Awake()
    {
        int width=Mathf.Min(Screen.width, Screen.height);
        int height=Mathf.Max(Screen.width, Screen.height);

        if (width == 0 || height == 0)
        {
            return;
        }

        cameraHeight = cameraWidth * height / width;
        camera.orthographicSize = cameraHeight / 2;
    }


}
