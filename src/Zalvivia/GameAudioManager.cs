/*
 * On first access, Instantiate creates a GameObject that persists across scene loads. It carries
 * one looping music source and one source for effects. MusicIsOn stops the music when set off, and
 * when set on resumes the current clip if one is set and idle. Effects are skipped while SoundIsOn
 * is false, and Init only sets that flag.
 */
using UnityEngine;

namespace Zalvivia
{
    /// <summary>
    /// Plays the background music and the sound effects from Resources; created on first use and
    /// kept across scenes.
    /// </summary>
    public class GameAudioManager : MonoBehaviour
    {
        private static GameAudioManager _audioManager;

        public static GameAudioManager Instantiate
        {
            get
            {
                // Unity's null check is also true for a destroyed manager, so a fresh one is made
                // then.
                if (_audioManager == null)
                {
                    var obj = new GameObject("GameAudioManager");
                    DontDestroyOnLoad(obj);
                    _audioManager = obj.AddComponent<GameAudioManager>();
                    _audioManager.m_MusicSource = obj.AddComponent<AudioSource>();
                    _audioManager.m_MusicSource.loop = true;
                    _audioManager.m_SfxSource = obj.AddComponent<AudioSource>();
                }
                return _audioManager;
            }
        }

        private AudioSource m_MusicSource;
        private AudioSource m_SfxSource;
        /// <summary>
        /// When music is off, PlayMusic still stores the clip, so switching music on later starts
        /// it.
        /// </summary>
        private bool m_MusicIsOn = true;

        public bool SoundIsOn { get; set; } = true;

        public bool MusicIsOn
        {
            get { return m_MusicIsOn; }
            set
            {
                m_MusicIsOn = value;
                if (!m_MusicIsOn)
                {
                    m_MusicSource.Stop();
                }
                else if (m_MusicSource.clip != null && !m_MusicSource.isPlaying)
                {
                    m_MusicSource.Play();
                }
            }
        }

        public void Init(bool soundOn)
        {
            SoundIsOn = soundOn;
        }

        /// <summary>
        /// The same clip keeps playing unless restart is set.
        /// </summary>
        public void PlayMusic(string path, bool restart)
        {
            var clip = Resources.Load<AudioClip>(path);
            // Asking again for the clip that is already playing changes nothing unless restart is
            // set; restart plays it from the start.
            if (m_MusicSource.clip == clip && m_MusicSource.isPlaying && !restart)
                return;
            m_MusicSource.clip = clip;
            if (m_MusicIsOn)
                m_MusicSource.Play();
        }

        public void PlaySfx(string path, bool loop = false, bool oneShot = false)
        {
            // Switching sound off only blocks new effects; a looping effect already playing keeps
            // going.
            if (!SoundIsOn)
                return;
            var clip = Resources.Load<AudioClip>(path);
            // A one-shot plays on top of the effect source without replacing its clip or loop.
            // Otherwise the new clip replaces and cuts off the previous effect.
            if (oneShot)
            {
                m_SfxSource.PlayOneShot(clip);
                return;
            }
            m_SfxSource.clip = clip;
            m_SfxSource.loop = loop;
            m_SfxSource.Play();
        }
    }
}
