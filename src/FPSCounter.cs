/*
 * Counts frames over windows of at least one second and shows the average rate near the screen's
 * lower-right corner.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    const float updateTime = 1.0f;

    float frames = 0;
    float time = 0;
    string fps = string.Empty;

    void Update()
    {
        time += Time.deltaTime;
        if (time >= updateTime)
        {
            // Example: 61 frames over 1.01 s shows "FPS: 60.40".
            fps = "FPS: " + (frames / time).ToString("f2");
            time = 0;
            frames = 0;
        }
        frames++;
    }

    private void OnGUI()
    {
        GUI.Label(new Rect(Screen.width - 100, Screen.height - 45, 100, 20), fps);
    }
}
