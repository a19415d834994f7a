using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Captures the screen once the frame is drawn, saves it as a PNG and hands it to the native share
/// sheet.
/// </summary>
public class NativeShareScreenShot : MonoBehaviour
{
    private const string c_fileName = "Screenshot.png";

    public void ShareScreenshot()
    {
        StartCoroutine(CaptureAndShare());
    }

    private IEnumerator CaptureAndShare()
    {
        yield return new WaitForEndOfFrame();

        Texture2D temp_screenshot = new Texture2D(Screen.width, Screen.height);
        temp_screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        temp_screenshot.Apply();

        string temp_filePath = Path.Combine(Application.persistentDataPath, c_fileName);
        File.WriteAllBytes(temp_filePath, temp_screenshot.EncodeToPNG());
        Destroy(temp_screenshot);

        NativeShare.Share(string.Empty, string.Empty, temp_filePath, string.Empty, "image/png", true);
    }
}
