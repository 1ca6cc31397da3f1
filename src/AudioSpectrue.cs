/*
 * Draws an animated audio spectrum as a row of bars. AudioSpectrue clones the AAudioShape template
 * into a row of bars, then on a repeating timer reads spectrum data from its AudioSource and
 * tweens each bar's Y scale and color through DOTween. Awake takes the background sound source,
 * Start calls Init, and Init must run before Play because it creates the bars, allocates the
 * sample buffer and computes shapeStep.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AAudioShape : MonoBehaviour
{
    public SpriteRenderer spi;
    public float alpha = 1f;
    public Ease easeType = Ease.Linear;
    private float spiH = 1;

    // Start is called before the first frame update
    void Start()
    {

    }

    void Update()
    {

    }
    public void PlayScale(float value, float size, float time = 0.1f)
    {
        // Caps the height at 100 * size; with size 0.2, a value of 30 gives 6 and a value of 600
        // gives 20.
        value = Mathf.Min(100 * size, value * size);
        transform.DOScaleY(value, time).SetEase(easeType);
    }
    public void PlayPosition(float value, float time = 0.1f)
    {
        transform.DOLocalMoveY(value, time).SetEase(easeType);
    }

    public void DoColor(float value)
    {
        // Maps values near 0..50 onto 0..1 color weight; v = 25 gives 0.5 and the color (0.5, 0.5,
        // 0.9).
        value = value * 0.02f;
        spi.DOColor(GetRandomColor(value), 0.1f);
    }
    Color GetRandomColor(float cv)
    {
        return new Color(cv, 1f - cv, 1f - cv * 0.2f, alpha);
    }

}
public class AudioSpectrue : MonoBehaviour
{
    public static AudioSpectrue instance;
    public SampleRate sampleRate = SampleRate.S64;
    public int audioShapeAnmNum = 32;
    public AudioSource myAudioSource;
    public float anmDistance = 1f;
    public float updataTime = 0.1f;
    public float camSizeRate = 1f;
    List<AAudioShape> audioShapes = new List<AAudioShape>();
    float[] samples;
    public AAudioShape aAudioShape;
    private int shapeStep = 1;
    private int sampleInt = 64;
    public AnmSampleType anmSampleType;

    private void Awake()
    {
        instance = this;
        myAudioSource = Sound.instances.m_bgSound;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The default of 1 becomes a bar scale factor of 0.2.
        camSizeRate = camSizeRate / 5;
        Init(Sound.instances.m_bgSound);
    }
    void Init(AudioSource audio = null)
    {
        sampleInt = (int)sampleRate;
        // Creates audioShapeAnmNum - 1 bars centered on the parent; with 32, the x offsets run
        // from -16 to 14 times anmDistance.
        for (int i = 0; i < audioShapeAnmNum - 1; i++)
        {
            GameObject go = Instantiate(aAudioShape.gameObject);
            go.transform.SetParent(transform);
            audioShapes.Add(go.GetComponent<AAudioShape>());
            go.transform.localPosition = new Vector3(i - (audioShapeAnmNum / 2), 0, 0) * anmDistance;
        }
        samples = new float[(int)sampleRate];
        // Integer division: 64 samples over 31 bars gives 2 bins per bar.
        shapeStep = (int)sampleRate / audioShapes.Count;
        SetAudioSource(audio);
        InvokeRepeating("Play", 0.1f, updataTime);
    }

    public void SetAudioSource(AudioSource audio)
    {
        if (audio != null)
        {
            myAudioSource = audio;
        }
    }
    public void Play()
    {

        // Fills all of samples from channel 0, one value per frequency bin.
        myAudioSource.GetSpectrumData(samples, 0, FFTWindow.BlackmanHarris);
        if (anmSampleType == AnmSampleType.Average)
        {
            PlayAverage();
        }
        else
        {
            PlayRandom();
        }
    }

    void PlayRandom()
    {
        for (int i = 0; i < audioShapeAnmNum - 1; i++)
        {
            // The bin values are small positives, so the log is negative; a sample of 0.001 gives
            // -3, then 100/3 - 10 ≈ 23.3, so louder bins give taller bars.
            float v = Mathf.Log10(samples[i * shapeStep]);
            v = -1 / v * 100 - 10;
            audioShapes[i].PlayScale(v, camSizeRate, 0.1f);
            audioShapes[i].DoColor(v);
        }
    }
    void PlayAverage()
    {
        // With 64 samples and a step of 2, this runs 31 times, once for each bar.
        for (int i = 0; i < (sampleInt / shapeStep) - 1; i++)
        {
            float v = 0;
            for (int j = i * shapeStep; j < (i + 1) * shapeStep; j++)
            {
                v = v + Mathf.Log10(samples[j]);
            }
            // Averages the log values of the bar's bins before the same height mapping.
            v = v / shapeStep;
            v = -1 / v * 100 - 10;
            audioShapes[i].PlayScale(v, camSizeRate, 0.1f);
            audioShapes[i].DoColor(v);
        }
    }



}
