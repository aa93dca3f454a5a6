using System.IO;
using Xunit;

namespace VelriTra.PopEnhance.Tests
{
    public class PopulousProcessTests : Game
    {
        [Theory]
        [InlineData(RenderingMode.Software)]
        [InlineData(RenderingMode.Hardware)]
        public void StartProcessStartsTheGameInThatMode(RenderingMode mode)
        {
            PopulousProcess process = new PopulousProcess();
            process.StartProcess(mode);

            Assert.True(process.HasProcess);
            Assert.Equal(mode, process.RenderingMode);
            Assert.True(PopulousProcess.IsRunning);
        }

        [Fact]
        public void OpenProcessAttachesToARunningGame()
        {
            PopulousProcess process = new PopulousProcess();
            // Returns false while no game is running.
            Assert.False(process.OpenProcess());

            Start("poptb.exe");
            Assert.True(process.OpenProcess());
            // Attaching to poptb.exe reports Software mode.
            Assert.Equal(RenderingMode.Software, process.RenderingMode);
            process.WriteInt32(0x500000, 0x12345678);
            Assert.Equal(0x12345678, process.GetInt32(0x500000));

            process.CloseProcess();
            Assert.False(process.HasProcess);
        }

        [Fact]
        public void OpenProcessPrefersTheHardwareGame()
        {
            Start("poptb.exe");
            Start("d3dpoptb.exe");
            PopulousProcess process = new PopulousProcess();

            Assert.True(process.OpenProcess());
            Assert.Equal(RenderingMode.Hardware, process.RenderingMode);
        }

        [Fact]
        public void AFolderWithoutTheGameStartsNothing()
        {
            // The temporary folder holds no game, and the messages this raises are dismissed so
            // the test cannot block.
            Settings.PopulousDirectory = Path.GetTempPath();
            PopulousProcess process = new PopulousProcess();

            DismissingMessages(() => process.StartProcess(RenderingMode.Software));

            Assert.False(process.HasProcess);
            Assert.False(PopulousProcess.IsRunning);
        }

        [Fact]
        public void HasProcessTurnsFalseWhenTheGameEnds()
        {
            PopulousProcess process = new PopulousProcess();
            process.StartProcess(RenderingMode.Software);

            // HasProcess follows the game's life, not just whether a handle was ever opened.
            EndAll();

            Assert.False(process.HasProcess);
        }
    }
}
