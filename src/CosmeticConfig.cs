using UnityEngine;

/// <summary>
/// What the vehicle is dressed in: the sprites of its parts and the trail prefab. Arial is the
/// topper base (aerial) sprite and Cabin the interior.
/// </summary>
public class CosmeticConfig
{
    public Sprite Skin;
    public Sprite Topper;
    public Sprite Wheel;
    public Sprite Cabin;
    public Sprite BeanHead;
    public Sprite Arial;
    public GameObject Trail;
}
