/*
 * Checks the audio names against the sound banks on a game that is built but never run. One test
 * pulls every quoted name passed to PlayCue, GetCue, GetCategory and UpdateFilter out of the
 * game's source files, adds the music names, and sends each through the game's own audio calls,
 * passing only if none throws. The other reads the engine's private cue list to see that StopCue
 * ends what PlayCue began.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Evade.Tests
{
    public class AudioTests
    {
        [Fact]
        public void EveryCueCategoryAndVariableTheCodeNamesIsInTheBanks()
        {
            using (Play play = new Play())
            {
                string src = Path.Combine(System.AppContext.BaseDirectory, "..", "..", "..", "..", "src");
                string code = string.Concat(Directory.GetFiles(src, "*.cs").Select(File.ReadAllText));
                // Captures the first argument of each call when it is a string literal, so
                // PlayCue("power_loop") yields power_loop; a call given a variable is not found.
                string[] Named(string call) => Regex.Matches(code, call + @"\(""([^""]+)""").Select(m => m.Groups[1].Value).Distinct().ToArray();

                AudioManager audio = play.global.audio;
                string[] cues = Named("PlayCue").Concat(Named("GetCue")).Concat(play.global.music_names).ToArray();
                // Guards against the scan finding nothing, as a wrong source path would, which
                // would let the loop pass without checking anything.
                Assert.True(cues.Length > 20);
                foreach (string cue in cues)
                    audio.GetCue(cue).Play();
                Assert.Equal(new[] { "Looping", "Music" }, Named("GetCategory").OrderBy(n => n));
                foreach (string category in Named("GetCategory"))
                    audio.engine.GetCategory(category).SetVolume(0.5f);
                Assert.Equal(5, Named("UpdateFilter").Length);
                foreach (string variable in Named("UpdateFilter"))
                    audio.UpdateFilter(variable, 50f);
            }
        }

        [Fact]
        public void StopCueStopsTheSoundPlayCueStarted()
        {
            using (Play play = new Play())
            {
                AudioManager audio = play.global.audio;
                // The engine's own list of the cues it plays.
                var active = (List<Cue>)typeof(AudioEngine).GetField("ActiveCues", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(audio.engine);
                audio.PlayCue("power_loop");
                Assert.Contains(active, cue => cue.Name == "power_loop" && cue.IsPlaying);

                audio.StopCue("power_loop");
                Assert.DoesNotContain(active, cue => cue.Name == "power_loop" && cue.IsPlaying);
            }
        }
    }
}
