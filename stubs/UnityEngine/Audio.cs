// Stand-in for Unity's audio: AudioSource and AudioClip. There is no sound device: playing prints
// "[sound] <clip name>" and the source counts as playing for the clip's length in unscaled time.
namespace UnityEngine
{
  /// <summary>A blank placeholder clip with a name and a length in seconds, made by the host.</summary>
  public class AudioClip : Object
  {
    public float length { get; private set; }

    public AudioClip(string name, float length = 1f)
    {
      this.name = name;
      this.length = length;
    }
  }

  /// <summary>Plays one clip at a time; playing ends after the clip's length (divided by pitch) unless looping.</summary>
  public class AudioSource : Behaviour
  {
    public AudioClip clip;
    public float pitch = 1f;
    public bool loop;
    float mVolume = 1f;
    bool mPlaying;
    float mEndTime;

    public float volume { get { return mVolume; } set { mVolume = Mathf.Clamp01(value); } }

    public bool isPlaying { get { return mPlaying && (loop || Time.unscaledTime < mEndTime); } }

    public void Play()
    {
      if (clip == null)
      {
        return;
      }
      if (!isActiveAndEnabled)
      {
        Debug.Log("AudioSource::Play Can not play a disabled audio source");
        return;
      }
      Host.Print("[sound] " + clip.name + (loop ? " (loop)" : ""));
      float rate = System.Math.Abs(pitch);
      mPlaying = true;
      mEndTime = rate > 0f ? Time.unscaledTime + clip.length / rate : float.MaxValue;
    }

    public void Stop() { mPlaying = false; }

    public void Pause() { mPlaying = false; }
  }
}

namespace UnityEngine.Audio
{
  // Unity's mixer namespace: the scripts import it but use none of its types.
}
