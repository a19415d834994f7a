/*
 * Scene object for a package that shows a random sprite from its list each time it is enabled and
 * reacts when a collider tagged as the player enters its trigger. On each such contact it raises a
 * static event with itself as the argument and plays its first sound only once per enable. Reset,
 * run from OnEnable, clears that flag and shows the sprite again, while Pop hides the sprite after
 * a delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LostPackage : MonoBehaviour
{
    public delegate void LostPackageEventHandler(LostPackage a_package);
    public static event LostPackageEventHandler OnVehicleCollision;

    [SerializeField] private PackageType m_packageType;
    [SerializeField] private List<Sprite> m_sprites;
    [SerializeField] private Collider2D m_collider;
    [SerializeField] private AudioPlayer m_audioPlayer;

    private PhysicsMaterial2D m_connectedMaterial;
    private SpriteRenderer m_spriteRenderer;
    private bool m_hasPlayedSound;

    public int GetPackageType()
    {
        return (int)m_packageType;
    }

    public void Pop(float delay)
    {
        // Invoke calls, after delay seconds, the method of this component whose name is held in
        // the constant.
        Invoke(GameConstants.DELAYED_POP, delay);
    }

    private void DelayedPop()
    {
        m_spriteRenderer.gameObject.SetActive(false);
    }

    private void Awake()
    {
        m_spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    private void OnEnable()
    {
        // Awake runs before the first OnEnable, so the renderer is already found when Reset and
        // AssignRandomSprite use it.
        Reset();
        
        AssignRandomSprite();
    }

    private void AssignRandomSprite()
    {
        // With int bounds, Random.Range excludes the upper bound, so a list of 3 yields index 0, 1
        // or 2; an empty list makes the indexer throw.
        var temp_sprite = m_sprites[UnityEngine.Random.Range(0, m_sprites.Count)];
        m_spriteRenderer.sprite = temp_sprite;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag != GameConstants.PLAYER_TAG)
        {
            return;
        }

        // The event fires on every player contact; only the sound below is limited to once.
        if (OnVehicleCollision != null)
        {
            OnVehicleCollision(this);
        }

        if (!m_hasPlayedSound)
        {
            m_hasPlayedSound = true;
            m_audioPlayer.Play(0);
        }
    }
    private void Reset()
    {
        // The layer is set again on every enable, along with making the sprite visible.
        gameObject.layer = 11;
        m_spriteRenderer.gameObject.SetActive(true);
        m_hasPlayedSound = false;
    }
}
