using System.IO;
using System.Linq;
using VelriTra.PopEnhance.Patches;
using Xunit;

namespace VelriTra.PopEnhance.Tests
{
    public class SettingsTests : Game
    {
        private static T Loaded<T>()
        {
            return Settings.Patches.OfType<T>().Single();
        }

        [Fact]
        public void ChoicesAndOptionsSurviveWriteAndRead()
        {
            // Creating the form loads the patches into Settings, and disposing it without showing
            // it writes nothing.
            Program.CreateMainForm().Dispose();
            Settings.RenderMode = RenderingMode.Software;
            Loaded<Resolution>().Selected = true;
            Loaded<Resolution>().Width = 1024;
            Loaded<Resolution>().Height = 768;
            Loaded<PlayTribe>().PlayingTribe = PlayTribe.Tribe.Chumara;
            Loaded<TestLevel>().LevelIndex = 7;
            Settings.WriteConfig();

            // Reading back must overwrite these later changes.
            Settings.PopulousDirectory = "elsewhere";
            Settings.RenderMode = RenderingMode.Hardware;
            Program.CreateMainForm().Dispose();

            // The directory comes back as the fixture's own value, not the one set in between.
            Assert.Equal(Directory, Settings.PopulousDirectory);
            Assert.Equal(RenderingMode.Software, Settings.RenderMode);
            Assert.True(Loaded<Resolution>().Selected);
            // Only the choices that were made come back as selected.
            Assert.False(Loaded<PlayTribe>().Selected);
            Assert.Equal(1024, Loaded<Resolution>().Width);
            Assert.Equal(768, Loaded<Resolution>().Height);
            Assert.Equal(PlayTribe.Tribe.Chumara, Loaded<PlayTribe>().PlayingTribe);
            Assert.Equal(7, Loaded<TestLevel>().LevelIndex);
        }

        [Fact]
        public void WithoutAFileTheDefaultsStay()
        {
            Program.CreateMainForm().Dispose();

            // Loading alone never creates the file, and options keep their defaults, such as a
            // width of 640.
            Assert.False(File.Exists("settings.xml"));
            Assert.Equal(Directory, Settings.PopulousDirectory);
            Assert.Equal(640, Loaded<Resolution>().Width);
        }
    }
}
