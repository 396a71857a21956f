using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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
                string[] Named(string call) => Regex.Matches(code, call + @"\(""([^""]+)""").Select(m => m.Groups[1].Value).Distinct().ToArray();

                AudioManager audio = play.global.audio;
                string[] cues = Named("PlayCue").Concat(Named("GetCue")).Concat(play.global.music_names).ToArray();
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
    }
}
