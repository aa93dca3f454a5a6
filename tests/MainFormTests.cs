using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace VelriTra.PopEnhance.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own form and disposes it.
    /// </summary>
    public class MainFormTests : Game
    {
        private readonly MainForm mForm;

        public MainFormTests()
        {
            mForm = Program.CreateMainForm();
            mForm.Show();
        }

        public override void Dispose()
        {
            mForm.Dispose();
            base.Dispose();
        }

        private T Control<T>(string name) where T : Control
        {
            // Single throws unless exactly one control carries the name.
            return (T)mForm.Controls.Find(name, true).Single();
        }

        private ListViewItem Item(string name)
        {
            return Control<ListView>("lvwPatches").Items.Cast<ListViewItem>().Single(item => item.Text == name);
        }

        private Patch Patch(string name)
        {
            return (Patch)Item(name).Tag;
        }

        private void Launch(RenderingMode mode)
        {
            Settings.RenderMode = mode;
            // PerformClick runs the handler synchronously, so the test sees its effects at once.
            Control<Button>("btnLaunch").PerformClick();
        }

        /// <summary>
        /// A separate handle reads the game's memory without going through the form.
        /// </summary>
        private static PopulousProcess Attach()
        {
            PopulousProcess process = new PopulousProcess();
            process.OpenProcess();
            return process;
        }

        [Fact]
        public void LaunchAppliesSelectedPatchesThatTheModeSupports()
        {
            Item("Resolution").Checked = true;
            Item("Texture Fix").Checked = true;

            Launch(RenderingMode.Software);

            Assert.True(Patch("Resolution").Active);
            Assert.False(Patch("Texture Fix").Active);
            Assert.Contains("not applied: Texture Fix", Control<Label>("lblStatus").Text);
            // The first two bytes of the Software Resolution patch, as listed in PatchTests.
            Assert.Equal(new byte[] { 0x6A, 0x08 }, Attach().GetBytes(0x4DE2C0, 2));
        }

        [Fact]
        public void LaunchAttachesToARunningGame()
        {
            // The game is already running in hardware mode, so attaching wins over the Software
            // setting and no second game starts.
            Start("d3dpoptb.exe");
            Item("Texture Fix").Checked = true;

            Launch(RenderingMode.Software);

            Assert.Single(System.Diagnostics.Process.GetProcessesByName("d3dpoptb"));
            Assert.Empty(System.Diagnostics.Process.GetProcessesByName("poptb"));
            Assert.Equal(0x3F, Attach().GetInt8(0x5177BC));
        }

        [Fact]
        public void CheckingWhileTheGameRunsAppliesAndRemovesAtOnce()
        {
            Launch(RenderingMode.Hardware);
            PopulousProcess process = Attach();

            // Checking while the game runs raises ItemChecked and applies the patch without a
            // launch.
            Item("Texture Fix").Checked = true;
            Assert.True(Patch("Texture Fix").Active);
            Assert.Equal(0x3F, process.GetInt8(0x5177BC));

            Item("Texture Fix").Checked = false;
            Assert.False(Patch("Texture Fix").Active);
            Assert.Equal(0, process.GetInt8(0x5177BC));
        }

        [Fact]
        public void TheGameIsToldHowManyPatchesAreActive()
        {
            Item("Resolution").Checked = true;
            Item("Play Tribe").Checked = true;

            Launch(RenderingMode.Hardware);

            PopulousProcess process = Attach();
            Assert.Equal(1, process.GetInt8(0x9FE977));
            // "2 patches active\0" is 17 UTF-16 characters, 17 × 2 = 34 bytes, after the single
            // byte at 0x9FE977.
            Assert.Equal(Encoding.Unicode.GetBytes("2 patches active\0"), process.GetBytes(0x9FE977 + 1, 34));
        }

        [Fact]
        public void ASecondLaunchAfterTheGameEndedAppliesAgain()
        {
            Item("Resolution").Checked = true;
            Launch(RenderingMode.Software);
            // The second launch must notice that the game ended and apply the patches again.
            EndAll();

            Launch(RenderingMode.Software);

            Assert.True(Patch("Resolution").Active);
            Assert.Equal(new byte[] { 0x6A, 0x08 }, Attach().GetBytes(0x4DE2C0, 2));
        }

        [Theory]
        [InlineData(RenderingMode.Hardware, true)]
        [InlineData(RenderingMode.Software, false)]
        public void AMonitorOpensOnlyInAModeItSupports(RenderingMode mode, bool opens)
        {
            Launch(mode);

            Control<Button>("btnShowMonitor").PerformClick();

            Form monitor = Application.OpenForms.Cast<Form>().SingleOrDefault(form => form.Text == "Alert Icon Monitor");
            Assert.Equal(opens, monitor != null);
            if (monitor != null)
            {
                ((Button)monitor.Controls.Find("btnOK", true).Single()).PerformClick();
                Assert.DoesNotContain(monitor, Application.OpenForms.Cast<Form>());
            }
            else
            {
                // The Software case leaves no form open and reports the mode instead.
                Assert.Equal("Alert Icons does not support Software mode.", Control<Label>("lblStatus").Text);
            }
        }

        [Fact]
        public void ClosingRemovesThePatchesAndSavesTheChoices()
        {
            Item("Resolution").Checked = true;
            Launch(RenderingMode.Software);
            Patch resolution = Patch("Resolution");

            mForm.Close();

            Assert.False(resolution.Active);
            PopulousProcess process = Attach();
            // Closing puts back the bytes the patches replaced; this test expects zeros there.
            Assert.Equal(new byte[2], process.GetBytes(0x4DE2C0, 2));
            Assert.Equal(new byte[3], process.GetBytes(0x4BA69E, 3));
            Assert.Contains("<patch name=\"Resolution\" selected=\"true\">", System.IO.File.ReadAllText("settings.xml"));
        }
    }
}
