/*
 * Demonstration rigidbody that jumps with a jump sound on each left mouse release, plays a landing
 * sound on impacts faster than 2 units per second, and stops all audio while S is held.
 */
using UnityEngine;

public class ExampleHero : MonoBehaviour {
    [SerializeField]
    private AudioPlayer m_jumpAudioPlayer;

    [SerializeField]
    private AudioPlayer m_landAudioPlayer;

    private Rigidbody m_rigidbody;

    private float m_jumpForce;
    private float m_rollForce;

    private AudioService m_audioService;

    private void Awake() {
        m_jumpForce = 7.0f;
        m_rollForce = 10.0f;

        m_audioService = ServiceLocator.GetService<AudioService>();
    }

    private void Start() {
        m_rigidbody = GetComponent<Rigidbody>();
    }

    private void Update() {
        if (Input.GetMouseButtonUp(0)) {
            PlayJumpSound();
            Jump();
        }

        if (Input.GetKey(KeyCode.S)) {
            // Runs on every frame the key is held, not just once.
            m_audioService.StopAll();
        }
    }

    private void PlayJumpSound() {
        m_jumpAudioPlayer.Play(0);
    }

    private void Jump() {
        m_rigidbody.AddForce(Vector3.up * m_jumpForce, ForceMode.Impulse);

        // Random.value lies between 0 and 1, so each torque axis gets an impulse between 0 and 10.
        m_rigidbody.AddTorque(new Vector3(Random.value, Random.value, Random.value) * m_rollForce, ForceMode.Impulse);
    }

    private void OnCollisionEnter(Collision collision) {
        if (collision.relativeVelocity.magnitude > 2) {
            m_landAudioPlayer.Play(0);
        }
    }
}
