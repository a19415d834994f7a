/*
 * Lays out the package stack from a fixed pool of container objects. PopulateStack shows one
 * container per package and hides the rest. Package types 0 to 2 get one of six random regular
 * sprites, and types 3 to 5 get a special sprite. The type also sets the size to square, wide or
 * tall. GetIfPackageTypeIsSpecial reports whether a type is one of 3, 4 or 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StackDisplay : MonoBehaviour
{
    #region Serialize Fields

    [SerializeField]
    private List<GameObject> m_packageContainers;

    [SerializeField]
    private List<Sprite> m_cubeSprites;

    [SerializeField]
    private List<Sprite> m_rectSprites;

    [SerializeField]
    private List<Sprite> m_horzSprites;

    [SerializeField]
    private Sprite m_cubeSpecialSprite;

    [SerializeField]
    private Sprite m_rectSpecialSprite;

    [SerializeField]
    private Sprite m_horzSpecialSprite;

    /// <summary>
    /// Square packages are m_cubeWidth on both sides. Wide and tall packages swap in m_rectWidth,
    /// giving 80x40 or 40x80 with the defaults.
    /// </summary>
    [SerializeField]
    private float m_cubeWidth = 40f;

    [SerializeField]
    private float m_rectWidth = 80f;
    #endregion

    #region Public Functions

    public void PopulateStack(Stack a_stack)
    {
        // For example, with 5 containers and 3 packages, containers 0 to 2 are styled and shown
        // and containers 3 and 4 are hidden. Packages beyond the container count are ignored.
        for (int i = 0; i < m_packageContainers.Count; i++)
        {
            bool isPkgActive = true;
            if (i >= a_stack.Packages.Count)
            {
                isPkgActive = false;
            }
            else
            {
                SetPackageType(m_packageContainers[i], a_stack.Packages[i]);
            }
            m_packageContainers[i].gameObject.SetActive(isPkgActive);
        }
    }

    private void SetPackageType(GameObject a_packageContainer, int a_type)
    {
        // The integer Random.Range excludes its upper bound, so this yields 0 to 5, and each
        // regular sprite list needs at least six entries. An index is drawn even for special
        // types, which do not use it.
        int randomSpriteIndex = Random.Range(0, 6);

        // A type outside 0 to 5 gets this sprite and leaves the container size unchanged.
        Sprite spriteToUse = m_cubeSpecialSprite;
        RectTransform rectTransform = a_packageContainer.GetComponent<RectTransform>();
        switch (a_type)
        {
            case 0:
                spriteToUse = m_cubeSprites[randomSpriteIndex];
                rectTransform.sizeDelta = new Vector2(m_cubeWidth, m_cubeWidth);
                break;
            case 1:
                spriteToUse = m_horzSprites[randomSpriteIndex];
                rectTransform.sizeDelta = new Vector2(m_rectWidth, m_cubeWidth);
                break;
            case 2:
                spriteToUse = m_rectSprites[randomSpriteIndex];
                rectTransform.sizeDelta = new Vector2(m_cubeWidth, m_rectWidth);
                break;
            case 3:
                spriteToUse = m_cubeSpecialSprite;
                rectTransform.sizeDelta = new Vector2(m_cubeWidth, m_cubeWidth);
                break;
            case 4:
                spriteToUse = m_horzSpecialSprite;
                rectTransform.sizeDelta = new Vector2(m_rectWidth, m_cubeWidth);
                break;
            case 5:
                spriteToUse = m_rectSpecialSprite;
                rectTransform.sizeDelta = new Vector2(m_cubeWidth, m_rectWidth);
                break;
        }

        a_packageContainer.GetComponent<Image>().sprite = spriteToUse;
    }

    /// <summary>
    /// Returns true for types 3, 4 and 5, the same types that SetPackageType treats as special.
    /// </summary>
    public bool GetIfPackageTypeIsSpecial(int a_type)
    {
        int cubeSpecialPackageType = 3;
        int rectHorzSpecialPackageType = 5;
        int rectSpecialPackageType = 4;

        if (a_type ==  cubeSpecialPackageType ||
            a_type == rectHorzSpecialPackageType ||
            a_type == rectSpecialPackageType)
        {
            return true;
        }
        return false;
    }
    #endregion
}
