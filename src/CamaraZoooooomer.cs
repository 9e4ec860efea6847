/*
 * Sets an orthographic camera's size from zoooooomCurve, using a timer that grows while movement
 * input is held; after input stops, the timer is capped by a countdown from waitTime, pulling the
 * curve back toward its start.
 */
using UnityEngine;

public class CamaraZoooooomer : MonoBehaviour
{
    public float speed;
    public float waitTime;
    public AnimationCurve zoooooomCurve;
    public Camera camera;

    float initialWaitTime;
    float currTime;

    void Start()
    {
        initialWaitTime = waitTime;
    }

	void Update ()
    {
        Vector2 playerInput = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));

        if (playerInput.sqrMagnitude > 0)
        {
            waitTime = initialWaitTime;
            currTime += Time.deltaTime;
        }
        else
        {
            if (waitTime > 0)
            {
                waitTime -= Time.deltaTime;
            }
            else waitTime = 0;

            // Example: initial waitTime 2 and currTime 5 at release; currTime drops to about 2,
            // then follows waitTime down to 0 over two seconds.
            if (currTime > waitTime)
            {
                currTime = waitTime;
            }
        }

        camera.orthographicSize = zoooooomCurve.Evaluate(currTime);
    }
}
