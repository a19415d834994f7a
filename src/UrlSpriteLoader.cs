using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Downloads a picture from a URL and hands it out as a sprite; a failed download hands out
/// nothing.
/// </summary>
public class UrlSpriteLoader : MonoBehaviour
{
    public event Action<Sprite> SpriteLoaded;

    public void Load(string a_url)
    {
        StartCoroutine(LoadSprite(a_url));
    }

    private IEnumerator LoadSprite(string a_url)
    {
        UnityWebRequest temp_request = UnityWebRequestTexture.GetTexture(a_url);
        yield return temp_request.SendWebRequest();

        if (temp_request.isNetworkError || temp_request.isHttpError)
        {
            yield break;
        }

        Texture2D temp_texture = DownloadHandlerTexture.GetContent(temp_request);
        Sprite temp_sprite = Sprite.Create(temp_texture, new Rect(0, 0, temp_texture.width, temp_texture.height), new Vector2(0.5f, 0.5f));

        if (SpriteLoaded != null)
        {
            SpriteLoaded(temp_sprite);
        }
    }
}
