/*
 * Plays one looping background track from Resources and keeps a saved on/off setting separate from
 * a temporary mute. The setting lives in PlayerPrefs under IsAudioOn and is read once in Awake.
 * Turning it off drops the volume to zero rather than stopping playback, so turning it back on is
 * heard at once. Mute is a second, unsaved switch on the same AudioSource.
 */
using UnityEngine;

namespace DigitalColoring
{
    public class AudioManager : BaseManager
    {
        private AudioSource audioSource_Bg;

        private bool isAudioOn;

        public AudioManager(GlobalControl globalControl) : base(globalControl)
        {
        }

        public override void Awake()
        {
            GameObject gameObject = new GameObject("AudioSourceGameObject");
            audioSource_Bg = gameObject.AddComponent<AudioSource>();
            // A missing key means sound on. A stored 1 means on, and any other stored value means
            // off.
            isAudioOn = PlayerPrefs.HasKey("IsAudioOn") ? PlayerPrefs.GetInt("IsAudioOn").Equals(1) : true;
        }

        public override void Start()
        {
        }

        public override void Update()
        {
        }

        /// <summary>
        /// 播放背景音乐
        /// </summary>
        /// <param name="clipName"></param>
        public void PlayBackgroundSound(string clipName)
        {
            AudioClip audioClip = Resources.Load<AudioClip>(clipName);
            PlaySound(audioSource_Bg, audioClip, 1.0f, true);
        }

        /// <summary>
        /// 播放声音
        /// </summary>
        /// <param name="audioSource"></param>
        /// <param name="audioClip"></param>
        /// <param name="volume"></param>
        /// <param name="isLoop"></param>
        private void PlaySound(AudioSource audioSource, AudioClip audioClip, float volume, bool isLoop = false)
        {
            audioSource.clip = audioClip;
            audioSource.loop = isLoop;
            // When sound is off the clip still plays at volume 0, so a later SetAudioSwitch only
            // has to raise the volume.
            audioSource.volume = isAudioOn ? volume : 0;
            audioSource.Play();
        }

        /// <summary>
        ///设置背景音乐开关
        /// </summary>
        public void SetAudioSwitch()
        {
            // Flips the saved setting and applies it to the live source. The stored value is 0 or
            // 1, matching how Awake reads it back.
            if (isAudioOn)
            {
                //暂停
                audioSource_Bg.volume = 0;
                PlayerPrefs.SetInt("IsAudioOn", 0);
                isAudioOn = false;
            }
            else
            {
                //播放
                audioSource_Bg.volume = 1;
                PlayerPrefs.SetInt("IsAudioOn", 1);
                isAudioOn = true;
                // Turning sound on also clears a mute left by SetAudioMute so the track becomes
                // audible. Turning it off leaves mute untouched.
                if (audioSource_Bg.mute)
                {
                    audioSource_Bg.mute = false;
                }
            }
        }

        public bool GetIsAudioOn()
        {
            return isAudioOn;
        }

        /// <summary>
        /// 设置为静音
        /// </summary>
        public void SetAudioMute()
        {
            audioSource_Bg.mute = true;
        }

        /// <summary>
        /// 设置为取消静音
        /// </summary>
        public void SetAudioUnmute()
        {
            audioSource_Bg.mute = false;
        }
    }
}
