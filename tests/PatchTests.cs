using System;
using System.Linq;
using System.Text;
using VelriTra.PopEnhance.Patches;
using Xunit;

namespace VelriTra.PopEnhance.Tests
{
    public class PatchTests : Game
    {
        /// <summary>
        /// The filled range runs from 0x400000 to 0xA00000.
        /// </summary>
        private const int GameMemory = 0x400000;
        private const int GameMemorySize = 0x600000;

        private static Patch Load(string name)
        {
            return new PluginLoader().CreateInstances(typeof(Patch)).Cast<Patch>().Single(patch => patch.Name == name);
        }

        /// <summary>
        /// Starts the game with its memory filled with a pattern, so that restoring zeros is told
        /// apart from restoring what stood there.
        /// </summary>
        private static PopulousProcess StartFilled(RenderingMode mode)
        {
            PopulousProcess process = new PopulousProcess();
            process.StartProcess(mode);
            byte[] pattern = new byte[GameMemorySize];
            for (int i = 0; i < pattern.Length; i++)
            {
                // The byte wraps modulo 256: i = 0 gives 7, i = 1 gives 38, i = 9 gives 286 − 256
                // = 30.
                pattern[i] = (byte)(i * 31 + 7);
            }
            process.WriteBytes(GameMemory, pattern);
            return process;
        }

        /// <summary>
        /// Where the code at address goes: the target of a jmp, or the address itself.
        /// </summary>
        private static int Target(PopulousProcess process, int address)
        {
            if (process.GetInt8(address) != 0xE9)
                return address;
            // A jmp is E9 plus a 32-bit offset from the next instruction: at 0x4D1560 with offset
            // 0x100 the target is 0x4D1560 + 5 + 0x100 = 0x4D1665.
            return address + 5 + process.GetInt32(address + 1);
        }

        private static byte[] Hex(string bytes)
        {
            // Takes space-separated hex pairs: "6A 08" becomes { 0x6A, 0x08 }.
            return bytes.Split(' ').Select(part => Convert.ToByte(part, 16)).ToArray();
        }

        [Theory]
        [InlineData("Resolution", RenderingMode.Software, 0x4DE2C0, "6A 08 68 E0 01 00 00 68 80 02 00 00 90")]
        [InlineData("Resolution", RenderingMode.Hardware, 0x457D60, "6A 20 68 E0 01 00 00 68 80 02 00 00 90")]
        [InlineData("Texture Fix", RenderingMode.Hardware, 0x5177BC, "3F")]
        [InlineData("Play Tribe", RenderingMode.Software, 0x402700, "B8 01 00 00 00 90 90")]
        [InlineData("Play Tribe", RenderingMode.Hardware, 0x49E4C1, "B8 01 00 00 00 90 90")]
        [InlineData("Test Level", RenderingMode.Software, 0x4D1560, "C6 05 7C D1 89 00 00 6A 1A B8 F0 58 48 00 FF D0 83 C4 04")]
        [InlineData("Test Level", RenderingMode.Hardware, 0x4C5A40, "C6 05 14 57 88 00 00 6A 1A B8 10 D2 40 00 FF D0 83 C4 04")]
        [InlineData("Level Select", RenderingMode.Software, 0x4D1560, "B8 C0 A3 45 00 6A 0F FF D0 83 C4 04 C3")]
        [InlineData("Level Select", RenderingMode.Hardware, 0x4C5A40, "B8 50 06 4E 00 6A 0F FF D0 83 C4 04 C3")]
        public void ActivateWritesThePatchAndDeactivateRestoresWhatStoodThere(string name, RenderingMode mode, int address, string expected)
        {
            PopulousProcess process = StartFilled(mode);
            byte[] before = process.GetBytes(GameMemory, GameMemorySize);
            Patch patch = Load(name);

            patch.Activate(process);
            // Reading at the jump target lets one check cover patches written in place and patches
            // moved into a cave.
            Assert.Equal(Hex(expected), process.GetBytes(Target(process, address), Hex(expected).Length));

            patch.Deactivate(process);
            // The whole range must match, so a patch may leave nothing behind anywhere in it.
            Assert.Equal(before, process.GetBytes(GameMemory, GameMemorySize));
        }

        [Fact]
        public void InjectedCodeRunsBeforeTheDisplacedBytesThenJumpsBack()
        {
            PopulousProcess process = StartFilled(RenderingMode.Software);
            Patch patch = Load("Test Level");

            patch.Activate(process);

            // Test Level fills the 5 bytes with nops before injecting, so the cave holds them.
            int cave = Target(process, 0x4D1560);
            // The 19 bytes of injected code come first, then the 5 displaced bytes, then the jump
            // back.
            Assert.Equal(Hex("90 90 90 90 90 E9"), process.GetBytes(cave + 19, 6));
            // The jump back lands just after the 5 bytes that were replaced.
            Assert.Equal(0x4D1560 + 5, Target(process, cave + 24));
            // The tutorial's label, entry 299 of the text table, points at the new text.
            int text = process.GetInt32(0x95B140 + 299 * 4);
            Assert.Equal(Encoding.Unicode.GetBytes("Test Level 26"), process.GetBytes(text, 26));
        }

        [Fact]
        public void PlayTribeSwapsThePlayersTextWithTheChosenTribes()
        {
            PopulousProcess process = StartFilled(RenderingMode.Hardware);
            // Both entries are read before activation so the swap can be checked in both
            // directions.
            int player = process.GetInt32(0x972BA8 + 287 * 4);
            int matak = process.GetInt32(0x972BA8 + 297 * 4);
            PlayTribe patch = (PlayTribe)Load("Play Tribe");
            patch.PlayingTribe = PlayTribe.Tribe.Matak;

            patch.Activate(process);

            Assert.Equal(matak, process.GetInt32(0x972BA8 + 287 * 4));
            Assert.Equal(player, process.GetInt32(0x972BA8 + 297 * 4));
            Assert.Equal(Hex("B8 03 00 00 00 90 90"), process.GetBytes(0x49E4C1, 7));
        }
    }
}
