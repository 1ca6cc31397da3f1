using UnityEngine;
using Xunit;

/// <summary>
/// The game's MonoBehaviours run on the engine stand-in as in Unity: life cycle, Invoke,
/// coroutines and tweens on time.
/// </summary>
public class EngineTests
{
    public EngineTests()
    {
        GameReset.Run();
    }

    [Fact]
    public void AnmHideHidesItsObjectAfterItsDelay()
    {
        var go = new GameObject("Effect");
        // The object starts inactive, so AddComponent does not wake the AnmHide yet. delayTime is
        // therefore set before Awake and OnEnable run, which happens at SetActive(true).
        go.SetActive(false);
        go.AddComponent<AnmHide>().delayTime = 1f;
        go.SetActive(true);

        // Step(1f) advances Time.time to 1.0 in thirty frames of 1/30 s. The object must still be
        // active there, and the further 0.1 s carries time past the delay.
        UnityHost.Step(1f);
        Assert.True(go.activeSelf);
        UnityHost.Step(0.1f);
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void StopBgmFadePausesTheMusicAfterTheFade()
    {
        var go = new GameObject("Sound");
        // Kept inactive for the same reason, so both AudioSources are assigned before the Sound's
        // Awake or OnEnable can read them.
        go.SetActive(false);
        var sound = go.AddComponent<Sound>();
        sound.m_bgSound = go.AddComponent<AudioSource>();
        sound.m_effectSound = go.AddComponent<AudioSource>();
        go.SetActive(true);
        sound.m_bgSound.Play();

        sound.StopBgmFade(2f);
        UnityHost.Step(1f);
        Assert.True(sound.m_bgSound.isPlaying);
        Assert.InRange(sound.m_bgSound.volume, 0.01f, 0.99f);
        UnityHost.Step(1.1f);
        Assert.False(sound.m_bgSound.isPlaying);
        Assert.Equal(0f, sound.m_bgSound.volume);
    }

    [Fact]
    public void DelayMethodRunsOnTimeAndNotForADestroyedHost()
    {
        int calls = 0;
        var host = GlobalGameOject.Instance;
        // Step(1.4f) runs 42 frames and stops at 1.4 s, short of 1.5. Step(0.2f) then runs 6 more
        // and ends at 1.6, past it.
        Extends.DelayMethod(host, () => calls++, 1.5f);
        UnityHost.Step(1.4f);
        Assert.Equal(0, calls);
        UnityHost.Step(0.2f);
        Assert.Equal(1, calls);

        Extends.DelayMethod(host, () => calls++, 0.5f);
        // Destroy is deferred to the end of the next frame, about 0.03 s later and well before the
        // 0.5 s delay. The pending call must therefore never fire.
        Object.Destroy(host.gameObject);
        UnityHost.Step(1f);
        Assert.Equal(1, calls);
        // Unity's Object equality counts a destroyed object as null, which this checks.
        Assert.True(host == null);
    }

}
