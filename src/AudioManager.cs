/*
 * Wraps one XACT audio engine with its wave bank and sound bank, loaded from the three file paths
 * given to the constructor. Sound effects play as cues gated by global.option_sfx. At most one
 * music cue, gated by global.option_music, is held in musicCue and replaced on each PlayMusic. As
 * a game component, Update runs global.UpdateMusicTrack and then advances the engine, and Dispose
 * releases the banks before the engine.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Evade
{
    public class AudioManager : GameComponent
    {
        public AudioEngine engine;
        SoundBank sounds;
        WaveBank waves;
        public Global global;
        Cue musicCue;
        // The cue each name last started through PlayCue, so StopCue can stop it.
        Dictionary<String, Cue> playedCues = new Dictionary<String, Cue>();
        public bool enabled = true;

        public AudioManager(Game game, String settingsFile, String waveBankFile, String soundBankFile, Global g)
            : base(game)
        {
            engine = new AudioEngine(settingsFile);
            waves = new WaveBank(engine, waveBankFile);
            sounds = new SoundBank(engine, soundBankFile);
            global = g;
        }

        public void UpdateFilter(String filterName, float value)
        {
            // Clamps into 0 to 100 before the engine sees it, so 150 is written as 100 and -5 as
            // 0.
            value = MathHelper.Clamp(value, 0, 100);

            engine.SetGlobalVariable(filterName, value);

        }

        public void SetMusicVolume(float value)
        {
            // Maps the input onto a half-to-full range: 0 gives volume 0.5 and 1 gives 1.0.
            engine.GetCategory("Music").SetVolume(0.5f+0.5f*value);
        }

        public Cue GetCue(String cueName)
        {
            return sounds.GetCue(cueName);
        }

        public void PlayCue(String cueName)
        {
            if (global.option_sfx)
            {
                Cue tempCue = GetCue(cueName);
                tempCue.Play();
                // Only the latest cue per name is kept, so an earlier cue of the same name is
                // replaced here and can no longer be reached by StopCue.
                playedCues[cueName] = tempCue;
            }
        }

        public void StopCue(String cueName)
        {
            Cue tempCue;
            // A name never played, or played while sound effects were off, finds no entry and
            // nothing happens; a stopped cue stays in the dictionary.
            if (playedCues.TryGetValue(cueName, out tempCue))
                tempCue.Stop(AudioStopOptions.Immediate);
        }

        public void PlayMusic(String cueName)
        {
            if (global.option_music)
            {
                // Stopping first keeps musicCue the only music cue this class holds.
                StopMusic();

                musicCue = GetCue(cueName);
                musicCue.Play();
            }
        }

        public void StopMusic()
        {
            if (musicCue != null)
            {
                // AsAuthored lets the cue end the way it was authored, unlike the Immediate stop
                // in StopCue.
                musicCue.Stop(AudioStopOptions.AsAuthored);
                musicCue.Dispose();
                // Clearing the field turns later StopMusic calls into no-ops.
                musicCue = null;
            }
        }

        public override void Update(GameTime gameTime)
        {
            global.UpdateMusicTrack();
            engine.Update();
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Banks are disposed before the engine they were created on, and each field is
                // nulled so a second Dispose skips it; the finally block runs base.Dispose even if
                // one of these throws.
                if (disposing)
                {
                    StopMusic();

                    if (sounds != null)
                    {
                        sounds.Dispose();
                        sounds = null;
                    }

                    if (waves != null)
                    {
                        waves.Dispose();
                        waves = null;
                    }

                    if (engine != null)
                    {
                        engine.Dispose();
                        engine = null;
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
