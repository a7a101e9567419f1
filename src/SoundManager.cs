using UnityEngine;

/// <summary>
/// Effects play as one-shots; the blender and mixing sounds play on the in-game loop until
/// StopInGameLoop. Clips load from Resources/sounds, so the instance that Singleton makes on first
/// use needs nothing from the scene.
/// </summary>
public class SoundManager : Singleton<SoundManager> {
    AudioSource effects;
    AudioSource inGameLoop;

    void Awake() {
        effects = gameObject.AddComponent<AudioSource>();
        inGameLoop = gameObject.AddComponent<AudioSource>();
        inGameLoop.loop = true;
    }

    public void PlayButtonClickSound() {
        PlayEffect("buttonClick");
    }

    public void PlayChimeOneSound() {
        PlayEffect("chimeOne");
    }

    public void PlayChimeTwoSound() {
        PlayEffect("chimeTwo");
    }

    public void PlayWaterSound() {
        PlayEffect("water");
    }

    public void PlayBlenderSound() {
        PlayInGameLoop("blender");
    }

    public void PlayMixingSound() {
        PlayInGameLoop("mixing");
    }

    public void StopInGameLoop() {
        inGameLoop.Stop();
    }

    void PlayEffect(string clipName) {
        effects.PlayOneShot(Resources.Load<AudioClip>("sounds/" + clipName));
    }

    void PlayInGameLoop(string clipName) {
        inGameLoop.clip = Resources.Load<AudioClip>("sounds/" + clipName);
        inGameLoop.Play();
    }
}
