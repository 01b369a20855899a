using UnityEngine;

/// <summary>
/// 해상도에 따른 카메라 비율 처리
/// </summary>
public class cCameraAspect : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // set the desired aspect ratio (the values in this example are
        // hard-coded for 16:9, but you could make them into public
        // variables instead so you can set them at design time)
        float targetaspect = 9f / 16f;

        // determine the game window's current aspect ratio
        float windowaspect    = (float)Screen.width / (float)Screen.height;

        // current viewport height should be scaled by this amount
        float verticalscale   = windowaspect / targetaspect;

        // obtain reference to this camera
        Camera unitysCamera = GetComponent<Camera>();

        if (verticalscale < 1f)
        {
            Rect rt = unitysCamera.rect;
            rt.width = 1f;
            rt.height = verticalscale;
            rt.x = 0;
            rt.y = (1f - verticalscale) / 2f;
            unitysCamera.rect = rt;
        }
        else
        {
            float horizontalscale = 1f / verticalscale;

            Rect rt = unitysCamera.rect;
            rt.width = horizontalscale;
            rt.height = 1f;
            rt.x = (1f - horizontalscale) / 2f;
            rt.y = 0;
            unitysCamera.rect = rt;
        }
    }
}
