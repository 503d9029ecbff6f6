/*
 * At Start, plays one random clip from audioList through SoundFxManager when the list and the tag
 * are non-empty.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

namespace GARRETRA
{
    public class GARRETRAPlaySound : MonoBehaviour
    {
        public AudioClip[] audioList;

        public string audioSourceTag = "GameController";

        public void Start()
        {
            if (audioSourceTag != string.Empty && audioList.Length > 0)
            {
                // Random.value can be 1; with three clips that gives index 3, which is clamped to
                // 2.
                SoundFxManager.GetInstance().Play(audioList[Mathf.Min((int)Mathf.Floor(UnityEngine.Random.value * audioList.Length), audioList.Length - 1)]);
            }
        }
    }
}
