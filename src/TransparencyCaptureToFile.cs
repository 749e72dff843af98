/*
 * Pressing C saves a capture of m_camera, with a transparent background, through
 * zzTransparencyCapture.
 */
using System.Collections;
using UnityEngine;

public class TransparencyCaptureToFile : MonoBehaviour
{
    [SerializeField]
    private Camera m_camera;

    public IEnumerator capture()
    {
        // Waits for the end of the frame before capturing.
        yield return new WaitForEndOfFrame();
        zzTransparencyCapture.captureScreenshot("capture.png", m_camera);
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            StartCoroutine(capture());
        }
    }
}
