using TMPro;
using UnityEngine;
using UnityEngine.UI;

//========================================================
// Project: Quantum Road
// File: LeaderboardItem.cs
// Description: Used to simplify the process of 
// preparing and displaying the leaderboard
// data.
//========================================================

public class LeaderboardItem : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_placeText;
    [SerializeField] private TextMeshProUGUI m_nameText;
    [SerializeField] private TextMeshProUGUI m_scoreText;
    [SerializeField] private Image m_profilePicture;
    [SerializeField] private UrlSpriteLoader m_urlSpriteLoader;

    //--------------------------------------------------
    // Method: LoadSprite
    // Description: Loads the sprite (picture) for a player from a URL
    //--------------------------------------------------
    public void LoadSprite(string a_url)
    {
        m_urlSpriteLoader.SpriteLoaded += SetSprite;
        m_urlSpriteLoader.Load(a_url);
    }

    //--------------------------------------------------
    // Method: SetData
    // Description: Sets the data for place, name, and score
    //--------------------------------------------------
    public void SetData(string a_place, string a_name, string a_score)
    {
        m_placeText.text = a_place;
        m_nameText.text = a_name;
        m_scoreText.text = a_score;
    }

    //--------------------------------------------------
    // Method: SetSprite
    // Description: Sets the profile picture that has been loaded from URL.
    //--------------------------------------------------
    private void SetSprite(Sprite a_sprite)
    {
        // Unsubscribing here means one load updates this item only once, and the item is not kept
        // on the loader's event list.
        m_urlSpriteLoader.SpriteLoaded -= SetSprite;
        m_profilePicture.sprite = a_sprite;
    }
}
