/*
 * Sets a custom screen width and height in the game by overwriting code that supplies the display
 * mode. Activate picks the sites by rendering mode and writes a block built from the current Width
 * and Height. Deactivate reverts the edits through the same manager. ReadConfig and WriteConfig
 * keep the two sizes as width and height elements.
 */
using System;
using System.Text;
using System.Xml;
using System.ComponentModel;

namespace VelriTra.PopEnhance.Patches
{
    public class Resolution : Patch
    {
        /// <summary>
        /// The defaults of 640 by 480 stay in place when the config omits a size.
        /// </summary>
        private ushort mWidth = 640;
        private ushort mHeight = 480;

        private MemoryEditManager mMemoryEdits;

        public override string Name
        {
            get { return "Resolution"; }
        }

        public override string Author
        {
            get { return "Sam Rivers"; }
        }

        public override Version Version
        {
            get { return new Version(1, 0); }
        }

        public override string Description
        {
            get { return "Changes Populous to use a custom resolution."; }
        }

        public override string Category
        {
            get { return "Display"; }
        }

        public override bool SoftwareSupported
        {
            get { return true; }
        }

        public override bool HardwareSupported
        {
            get { return true; }
        }

        public override bool AffectsMultiplayer
        {
            get { return false; }
        }

        public override int GetHashCode()
        {
            // XOR of the two sizes is symmetric, so 640x480 and 480x640 add the same amount to the
            // hash.
            return base.GetHashCode() ^ mWidth.GetHashCode() ^ mHeight.GetHashCode();
        }

        [Description("The width of the resolution."), Category("Options")]
        public ushort Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        [Description("The height of the resolution."), Category("Options")]
        public ushort Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }

        public override void Activate(PopulousProcess process)
        {
            mMemoryEdits = new MemoryEditManager(process);
            byte[] newBytes;

            if (process.RenderingMode == RenderingMode.Software)
            {
                // 0x6A is push imm8 and 0x68 is push imm32; each ushort gives two bytes, padded
                // with two zero bytes to a full 32-bit operand, so the block is 2 + 5 + 5 = 12
                // bytes.
                newBytes = Hack.ByteArrayMerge(
                    0x6A, 8,
                    0x68, BitConverter.GetBytes(mHeight), 0, 0,
                    0x68, BitConverter.GetBytes(mWidth), 0, 0
                );
                mMemoryEdits.Activate(new CodeReplacement(0x4DE2C0, 0x27, newBytes));
                // Software rendering also replaces five bytes at a second site with a fixed block.
                newBytes = Hack.ByteArrayMerge(
                    0xE9, 0xFC, 2, 0x00, 0x00
                );
                mMemoryEdits.Activate(new CodeReplacement(0x4DDFBF, 0x5, newBytes));
            }
            else
            {
                // Same layout as the software block, but with 32 instead of 8 as the first
                // operand.
                newBytes = Hack.ByteArrayMerge(
                    0x6A, 32,
                    0x68, BitConverter.GetBytes(mHeight), 0, 0,
                    0x68, BitConverter.GetBytes(mWidth), 0, 0
                );
                // The one 12-byte block is written to two hardware sites.
                mMemoryEdits.Activate(new CodeReplacement(0x410F9A, 0x2C, newBytes));
                mMemoryEdits.Activate(new CodeReplacement(0x457D60, 0x27, newBytes));
            }
        }

        public override void Deactivate(PopulousProcess process)
        {
            mMemoryEdits.DeactivateAll();
        }

        public override void ReadConfig(XmlElement element)
        {
            XmlNode widthNode = element.SelectSingleNode("width");
            XmlNode heightNode = element.SelectSingleNode("height");
            if (widthNode != null)
            {
                // A node that is present but does not parse sets the field to 0, because TryParse
                // writes 0 to its out argument on failure; for example 70000 overflows ushort and
                // gives a width of 0.
                ushort.TryParse(widthNode.InnerText, out mWidth);
            }
            if (heightNode != null)
            {
                ushort.TryParse(heightNode.InnerText, out mHeight);
            }
        }

        public override void WriteConfig(XmlWriter writer)
        {
            // Values are written as decimal text, which the ushort parsing in ReadConfig reads
            // back.
            writer.WriteElementString("width", mWidth.ToString());
            writer.WriteElementString("height", mHeight.ToString());
        }
    }
}
