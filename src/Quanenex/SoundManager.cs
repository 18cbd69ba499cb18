/*
 * Plays menu and battle music and one-shot interface and game effects through assigned
 * AudioSources. It mutes or restores music and effects through AudioMixer parameters and switches
 * every matching on/off icon. DoAwake allocates two clip lists and DoStart starts the menu music
 * on a loop. Mute state lives in two private flags, so the mixer and icons stay in step only while
 * changes go through ToggleBGM and ToggleSFX.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;

namespace Quanenex
{
    public class SoundManager: BaseClass
    {
        /// <summary>
        /// Both flags start false, so the first toggle always mutes, whatever the mixer held
        /// before.
        /// </summary>
        bool BGMMuted = false;
        bool SFXMuted = false;

        [Header("Image")]
        public Image[] BGMImage;
        public Image[] SFXImage;
       
        [Header("Mixer")]
        public AudioMixer m_Mixer;

        [Header("Audio Source")]
        public AudioSource m_BGM;
        public AudioSource m_SFX;
        public AudioSource m_SFXCoins;
        public AudioSource m_SFXVoice;
        
        [Header("BGM Sound Clip")]
        public AudioClip m_BGMMenu;
        public AudioClip m_BGMBattle;

        public AudioClip m_Spawn;

        [Header("Victory Lose Clip")]
        public AudioClip m_Victory;
        public AudioClip m_Lose;

        [Header("UI Button SFX")]
        public AudioClip m_InterfaceClickClip;
        public AudioClip m_InterfaceCancelClip;
        public AudioClip m_SFXTextChangeClip;
        public AudioClip m_SFXUpgradeClip;
        public AudioClip m_SFXCardRewardClip;
        public AudioClip m_SFXCardClickSound;
        public AudioClip m_SFXCardCooldownSound;

        List<AudioClip> m_CoinsSoudQueue;
        List<AudioClip> m_VoiceSoundQueue;
        
        [Header("Sprite")]
        public Sprite BGMoff;
        public Sprite BGMon;
        public Sprite SFXoff;
        public Sprite SFXon;

        public void DoAwake()
        {
            m_CoinsSoudQueue = new List<AudioClip>();
            m_VoiceSoundQueue = new List<AudioClip>();
        }
        public void DoStart()
        { 
            playBGM(m_BGMMenu, true);
        }
        
        /// <summary>
        /// Stopping first and then assigning the clip replaces any playing track; Play starts the
        /// new clip from its beginning, as when switching from menu to battle music.
        /// </summary>
        public void playBGM(AudioClip clip, bool loop)
        { 
            m_BGM.Stop();
            m_BGM.clip = clip;
            m_BGM.loop = loop;
            m_BGM.Play();
        }
        /// <summary>
        /// Each of these Play methods skips an unassigned clip. PlayOneShot layers the sound on
        /// m_SFX without changing its clip, so overlapping effects don't cut each other off.
        /// </summary>
        public void PlayClickSound()
        {
            if(m_InterfaceClickClip == null){ return; }
            m_SFX.PlayOneShot(m_InterfaceClickClip);
        }
        public void PlayCancelSound()
        {
            if(m_InterfaceCancelClip == null){ return; }
            m_SFX.PlayOneShot(m_InterfaceCancelClip);
        }
        public void PlaySpawnSound()
        {
            if(m_Spawn == null){ return; }
            m_SFX.PlayOneShot(m_Spawn);
        }
        public void PlayTextChangeSound()
        {
            if(m_SFXTextChangeClip == null){ return; }
            m_SFX.PlayOneShot(m_SFXTextChangeClip);
        }

        public void PlayVictorySound(){
            if(m_Victory == null){ return; }
            m_SFX.PlayOneShot(m_Victory);
        }
        public void PlayLoseSound(){
            if(m_Lose == null){ return; }
            m_SFX.PlayOneShot(m_Lose);
        }
        public void PlayUpgradeSound(){
            if(m_SFXUpgradeClip == null){ return; }
            m_SFX.PlayOneShot(m_SFXUpgradeClip);
        }
        public void PlayCardRewardClip(){
            if(m_SFXCardRewardClip == null){ return; }
            m_SFX.PlayOneShot(m_SFXCardRewardClip);
        }
      
        /// <summary>
        /// This toggle writes the "bgmvolume" mixer parameter and flips the BGM icons; ToggleSFX
        /// writes "sfxvolume".
        /// </summary>
        public void ToggleBGM()
        {
            // -80 dB is the lowest AudioMixer level and silences the group; unmuting sets 1 dB
            // here and 4 dB in ToggleSFX, rather than 0.
            if (!BGMMuted)
            {
                m_Mixer.SetFloat("bgmvolume", -80f);
            }
            else
            {
                m_Mixer.SetFloat("bgmvolume", 1f);
            }
            BGMMuted = !BGMMuted;

            // Icons are set in three places: the BGMImage array always, and the Options and
            // BattleUI lists only when UI or Battle is non-null, so a scene with only one of them
            // still works.
            if (BGMMuted == true)
            {
                for (int i = 0; i < BGMImage.Length; i++)
                {
                    BGMImage[i].sprite = BGMoff;
                }
                if (UI != null)
                {
                    for (int i = 0; i < UI.Options.BGMImages.Count; i++)
                    {
                        UI.Options.BGMImages[i].sprite = BGMoff;
                    }
                }
                if (Battle != null)
                {
                    for(int i = 0; i < Battle.BattleUI.BGMImages.Count; i++)
                    {
                        Battle.BattleUI.BGMImages[i].sprite = BGMoff;
                    }
                }
                
            }
            else
            {
                for (int i = 0; i < BGMImage.Length; i++)
                {
                    BGMImage[i].sprite = BGMon;
                }
                if (UI != null)
                {
                    for (int i = 0; i < UI.Options.BGMImages.Count; i++)
                    {
                        UI.Options.BGMImages[i].sprite = BGMon;
                    }
                }
                if (Battle != null)
                {
                    for (int i = 0; i < Battle.BattleUI.BGMImages.Count; i++)
                    {
                        Battle.BattleUI.BGMImages[i].sprite = BGMon;
                    }
                }
            }
        }
        public void ToggleSFX()
        {
            if (!SFXMuted)
            {
                // Same scheme as ToggleBGM, with 4 dB as the restored level and the SFX icon sets.
                m_Mixer.SetFloat("sfxvolume", -80f);
            }
            else
            {
                m_Mixer.SetFloat("sfxvolume", 4f);
            }
            SFXMuted = !SFXMuted;

            if (SFXMuted == true)
            {
                for (int i = 0; i < SFXImage.Length; i++)
                {
                    SFXImage[i].sprite = SFXoff;
                }
                if (UI != null)
                {
                    for (int i = 0; i < UI.Options.SFXImages.Count; i++)
                    {
                        UI.Options.SFXImages[i].sprite = SFXoff;
                    }
                }
                if(Battle != null)
                {
                    for(int i = 0; i < Battle.BattleUI.SFXImages.Count; i++)
                    {
                        Battle.BattleUI.SFXImages[i].sprite = SFXoff;
                    }
                }
            }
            else
            {
                for (int i = 0; i < SFXImage.Length; i++)
                {
                    SFXImage[i].sprite = SFXon;
                }
                if (UI != null)
                {
                    for (int i = 0; i < UI.Options.SFXImages.Count; i++)
                    {
                        UI.Options.SFXImages[i].sprite = SFXon;
                    }
                }
                if (Battle != null)
                {
                    for (int i = 0; i < Battle.BattleUI.SFXImages.Count; i++)
                    {
                        Battle.BattleUI.SFXImages[i].sprite = SFXon;
                    }
                }
            }
        }
    }
}
