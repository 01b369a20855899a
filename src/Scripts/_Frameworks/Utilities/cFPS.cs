/*
 * Shows an on-screen frames-per-second estimate: frames counted divided by elapsed time.
 */
using UnityEngine;

public class cFPS : MonoBehaviour
{
    private int mFPS = 0;
    private int mFrame = 0;
    private float mTime = 0.0f;

    private void OnGUI()
    {
        GUI.TextField(new Rect(20, 20, 80, 20), "FPS : " + mFPS.ToString());
    }

    void Update()
    {
        mTime += Time.deltaTime;
        mFrame++;
        mFPS = (int)(mFrame / mTime);
        // Example: 61 frames over 1.01 s shows 60, then both counters restart.
        if (mTime > 1f)
        {
            mTime = 0.0f;
            mFrame = 0;
        }
    }
}
