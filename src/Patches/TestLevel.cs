/*
 * Turns the tutorial entry into a tester that loads one chosen level, configured by LevelIndex and
 * saved to and from XML. Activate writes the current index straight into a small machine-code
 * block, picked by rendering mode and commented instruction by instruction. It fills five bytes at
 * the injection address with 0x90 and then injects the block there. For indices below 80 it also
 * zeroes one byte in a per-level table, and it renames language string 299. All of these edits are
 * tracked by one MemoryEditManager, which Deactivate releases.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace VelriTra.PopEnhance.Patches
{
    public class TestLevel : Patch
    {
        private MemoryEditManager mMemoryEdits;

        public override string Name { get { return "Test Level"; } }
        public override string Author { get { return "Alex"; } }
        public override Version Version { get { return new Version(1, 0); } }
        public override string Description { get { return "Turns the tutorial into a helpful level tester."; } }
        public override string Category { get { return "Enhancements";  } }
        public override bool SoftwareSupported { get { return true; } }
        public override bool HardwareSupported { get { return true; } }
        public override bool AffectsMultiplayer { get { return false; } }

        #region Configuration

        /// <summary>
        /// XOR-ing in the level index makes two instances that differ only in LevelIndex hash
        /// differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^ mLevelIndex.GetHashCode();
        }

        [Description("The level number to load."), Category("Options")]
        public byte LevelIndex
        {
            get { return mLevelIndex; }
            set { mLevelIndex = value; }
        }
        private byte mLevelIndex = 26;

        [Description("The level filename to load."), Category("Options")]
        public string Level { get { return string.Format("levl2{0:000}", mLevelIndex); } }

        public override void ReadConfig(XmlElement element)
        {
            // If there is no "level" element, the current or default index is kept. If parsing
            // fails, TryParse sets the out value, and so the index, to 0.
            XmlNode node = element.SelectSingleNode("level");
            if (node != null)
                byte.TryParse(node.InnerText, out mLevelIndex);
        }
        public override void WriteConfig(XmlWriter writer)
        {
            // Writes the index as decimal text under the same element name that ReadConfig reads.
            writer.WriteElementString("level", mLevelIndex.ToString());
        }

        #endregion

        public override void Activate(PopulousProcess process)
        {
            mMemoryEdits = new MemoryEditManager(process);

            byte[] bytes;
            if (process.RenderingMode == RenderingMode.Software)
            {
                // The index is copied into the code bytes here, so changing LevelIndex later has
                // no effect until Activate runs again.
                bytes = new byte[] {
                    /* mov byte [0x89d17c], 0 */        0xc6, 0x05, 0x7c, 0xd1, 0x89, 0x00, 0x00,
                    /* push mLevelIndex */              0x6a, mLevelIndex,
                    /* mov eax, 0x004858f0 */           0xb8, 0xf0, 0x58, 0x48, 0x00,
                    /* call eax */                      0xff, 0xd0,
                    /* add esp, 4 */                    0x83, 0xc4, 0x04
                };
            }
            else
            {
                bytes = new byte[] {
                    /* mov byte [0x885714], 0 */        0xc6, 0x05, 0x14, 0x57, 0x88, 0x00, 0x00,
                    /* push mLevelIndex */              0x6a, mLevelIndex,
                    /* mov eax, 0x0040d210 */           0xb8, 0x10, 0xd2, 0x40, 0x00,
                    /* call eax */                      0xff, 0xd0,
                    /* add esp, 4 */                    0x83, 0xc4, 0x04
                };
            }

            // The NOP fill (0x90) covers the same address and length as the injection on the next
            // line, and it is registered first.
            mMemoryEdits.Activate(new MemorySet(process.RA(0x4d1560, 0x4c5a40), 0x90, 5));
            mMemoryEdits.Activate(new CodeInjection(process.RA(0x4d1560, 0x4c5a40), 5, bytes));

            // Per the comment below, this byte records that the level has been opened. For index
            // 26 the zero goes at table base + 25.
            if (mLevelIndex < 80)
            {
                /* Check we've opened the level at least once. */
                mMemoryEdits.Activate(new MemorySet(process.RA(0x4de650, 0x45838c) + (mLevelIndex - 1u), 0x00, 1));
            }

            // The label reflects the index, for example "Test Level 26".
            mMemoryEdits.Activate(new SetLanguage(299, string.Format("Test Level {0}", mLevelIndex)));
        }

        public override void Deactivate(PopulousProcess process)
        {
            // Releases the NOP fill, the injection, the table byte when it was set, and the label,
            // all through the same manager.
            mMemoryEdits.DeactivateAll();
        }
    }
}
