/*
 * Makes the player's side draw as another tribe by rewriting code and data in the running game.
 * Activate builds a fresh MemoryEditManager and registers every edit with it, choosing sites by
 * rendering mode where they differ. Deactivate undoes them all through that same manager, so it
 * depends on Activate having run first. The chosen tribe comes from PlayingTribe or ReadConfig and
 * is baked into the bytes when Activate runs, so a later change has no effect until the patch is
 * activated again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace VelriTra.PopEnhance.Patches
{
    public class PlayTribe : Patch
    {
        private MemoryEditManager mMemoryEdits;

        /// <summary>
        /// Values start at 1, so the casts below put 1, 2 or 3 into the patched bytes and use the
        /// same number as an index into the lookup arrays, whose entry 0 is read separately.
        /// </summary>
        public enum Tribe
        {
            Dakini = 1,
            Chumara,
            Matak
        }

        private Tribe mTribe = Tribe.Dakini;

        public override string Name
        {
            get { return "Play Tribe"; }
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
            get { return "Allows you to play a different tribe. Swaps the visible elements of the tribes, i.e. only changes the drawing code."; }
        }

        public override string Category
        {
            get { return "Enhancements"; }
        }

        public override bool SoftwareSupported
        {
            get { return true; }
        }

        public override bool HardwareSupported
        {
            get { return true; }
        }

        /// <summary>
        /// The ComponentModel attributes give this setting its label, help text and Options group
        /// in a property editor.
        /// </summary>
        [
            Description("The tribe to play as."),
            DisplayName("Tribe"),
            Category("Options")
        ]
        public Tribe PlayingTribe
        {
            get { return mTribe; }
            set { mTribe = value; }
        }

        public override bool AffectsMultiplayer
        {
            get { return false; }
        }

        public override int GetHashCode()
        {
            // Folds the chosen tribe into the base hash, so two instances that differ only in
            // tribe usually hash differently.
            return base.GetHashCode() ^ mTribe.GetHashCode();
        }

        public override void ReadConfig(XmlElement element)
        {
            XmlNode tribeNode = element.SelectSingleNode("tribe");
            // Matching is case-insensitive, so "MATAK" and the "Matak" written by WriteConfig both
            // select Matak; any other text falls back to Dakini.
            switch (tribeNode.InnerText.ToLower())
            {
                case "dakini":
                    mTribe = Tribe.Dakini;
                    break;
                case "chumara":
                    mTribe = Tribe.Chumara;
                    break;
                case "matak":
                    mTribe = Tribe.Matak;
                    break;
                default:
                    mTribe = Tribe.Dakini;
                    break;
            }
        }

        public override void WriteConfig(XmlWriter writer)
        {
            // Writes the enum name, for example Chumara, which ReadConfig lowercases back to the
            // same value.
            writer.WriteElementString("tribe", mTribe.ToString());
        }

        public override void Activate(PopulousProcess process)
        {
            // A new manager is created on each activation and holds the edits made here, so
            // Deactivate can revert them through it.
            mMemoryEdits = new MemoryEditManager(process);
            byte[] newBytes;

            // The tribe number follows the fixed lead byte.
            newBytes = Hack.ByteArrayMerge(0xbe, (int)mTribe, 0x0, 0x0, 0x0);
            mMemoryEdits.Activate(new CodeInjection(process.RA(0x469FC8, 0x450E78), 7, newBytes));

            // Most sites below use this 22-byte template. Indexes 6 and 14 start as zero
            // placeholders and are overwritten with the tribe number, while the constants at
            // indexes 2 and 18 stay zero; for Matak (3) both slots become 3.
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF9, 0, 0x75, 7, 0xB9, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF9, 0, 0x75, 5, 0xB9, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;

            mMemoryEdits.Activate(new CodeInjection(process.RA(0x4014EA, 0x49D2DA), 0x5, newBytes));
            newBytes = Hack.ByteArrayMerge(0xB8, (int)mTribe, 0x0, 0x0, 0x0);
            mMemoryEdits.Activate(new CodeReplacement(process.RA(0x402700, 0x49E4C1), 7, newBytes));

            // This template differs: its fixed constants at indexes 2 and 18 are 1 instead of 0,
            // and the slots take the tribe number plus one, so Chumara (2) writes 3 into indexes 6
            // and 14.
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF8, 1, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 1, 0, 0, 0);
            newBytes[6] = (byte)(mTribe + 1);
            newBytes[14] = (byte)(mTribe + 1);

            mMemoryEdits.Activate(new CodeInjection(process.RA(0x403E1B, 0x49FB5B), 7, newBytes));

            // Hardware and software rendering patch different sites at fixed addresses, with
            // templates whose non-slot bytes differ.
            if (process.RenderingMode == RenderingMode.Hardware)
            {
                newBytes = Hack.ByteArrayMerge(
                    0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0);
                newBytes[6] = (byte)mTribe;
                newBytes[14] = (byte)mTribe;

                mMemoryEdits.Activate(new CodeInjection(0x468CFD, 7, newBytes));
            }
            else
            {
                newBytes = Hack.ByteArrayMerge(
                    0x83, 0xF9, 0, 0x75, 7, 0xB9, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF9, 0, 0x75, 5, 0xB9, 0, 0, 0, 0);
                newBytes[6] = (byte)mTribe;
                newBytes[14] = (byte)mTribe;

                mMemoryEdits.Activate(new CodeInjection(0x46BB6D, 7, newBytes));
            }

            if (process.RenderingMode == RenderingMode.Hardware)
            {
                newBytes = Hack.ByteArrayMerge(
                    0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0);
                newBytes[6] = (byte)mTribe;
                newBytes[14] = (byte)mTribe;
                
                mMemoryEdits.Activate(new CodeInjection(0x468CCC, 7, newBytes));
            }
            else
            {
                // Four extra bytes at each end shift the placeholder slots from 6 and 14 to 10 and
                // 18.
                newBytes = Hack.ByteArrayMerge(
                    0x8B, 0x44, 0x24, 0x4C, 0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0, 0x89, 0x44, 0x24, 0x4C);
                newBytes[10] = (byte)mTribe;
                newBytes[18] = (byte)mTribe;
                
                mMemoryEdits.Activate(new CodeInjection(0x46BB40, 5, newBytes));
            }

            // Fills six bytes at this site with a single repeated value.
            mMemoryEdits.Activate(new MemorySet(process.RA(0x46C22E, 0x469408), 0x90, 6));
            // A six-byte prefix moves the placeholder slots to indexes 12 and 20.
            newBytes = Hack.ByteArrayMerge(
                0x66, 0x50, 0x31, 0xC0, 0x66, 0x58, 0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0);
            newBytes[12] = (byte)mTribe;
            newBytes[20] = (byte)mTribe;

            mMemoryEdits.Activate(new CodeInjection(process.RA(0x43656F, 0x40B1FF), 7, newBytes));
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;
            
            mMemoryEdits.Activate(new CodeInjection(process.RA(0x43658D, 0x40B21D), 7, newBytes));

            // The hardware and software sites differ again, each with its own template and a
            // second argument of 8.
            if (process.RenderingMode == RenderingMode.Hardware)
            {
                newBytes = Hack.ByteArrayMerge(
                    0x83, 0xFE, 0, 0x75, 7, 0xBE, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xFE, 0, 0x75, 5, 0xBE, 0, 0, 0, 0);
                newBytes[6] = (byte)mTribe;
                newBytes[14] = (byte)mTribe;

                mMemoryEdits.Activate(new CodeInjection(0x4712BD, 8, newBytes));
            }
            else
            {
                newBytes = Hack.ByteArrayMerge(
                    0x83, 0xFF, 0, 0x75, 7, 0xBF, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xFF, 0, 0x75, 5, 0xBF, 0, 0, 0, 0);
                newBytes[6] = (byte)mTribe;
                newBytes[14] = (byte)mTribe;

                mMemoryEdits.Activate(new CodeInjection(0x47214E, 8, newBytes));
            }

            // Lookup table indexed by tribe number; entry 0, the value 4, is the one written at
            // the chosen tribe's position.
            byte[] tribeFlagBytes = Hack.ByteArrayMerge(4, 0, 1, 3);

            // Writes two single bytes in a table with 5-byte entries. The first entry gets the
            // chosen tribe's value, and the chosen tribe's entry gets entry 0's value; for Chumara
            // (2) the base byte becomes 1 and the byte 10 further on becomes 4.
            mMemoryEdits.Activate(new MemorySet(process.RA(0x5A17AB, 0x5A89CB), tribeFlagBytes[(int)mTribe], 1));
            mMemoryEdits.Activate(new MemorySet(process.RA(0x5A17AB, 0x5A89CB) + ((uint)mTribe * 5), tribeFlagBytes[0], 1));

            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;
            
            mMemoryEdits.Activate(new CodeInjection(process.RA(0x42BD88, 0x420478), 5, newBytes));
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;

            // The template built just above is reused here; only the site and the second argument
            // depend on the rendering mode.
            if (process.RenderingMode == RenderingMode.Hardware)
            {
                mMemoryEdits.Activate(new CodeInjection(0x41F2B1, 11, newBytes));
            }
            else
            {
                mMemoryEdits.Activate(new CodeInjection(0x42A1BE, 8, newBytes));
            }

            // The remaining sites differ only in the template's non-slot bytes and in the second
            // argument, which ranges from 5 to 11 across this method.
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xFA, 0, 0x75, 7, 0xBA, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xFA, 0, 0x75, 5, 0xBA, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;

            mMemoryEdits.Activate(new CodeInjection(process.RA(0x42A2DF, 0x41F348), 11, newBytes));
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF9, 0, 0x75, 7, 0xB9, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF9, 0, 0x75, 5, 0xB9, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;
            
            mMemoryEdits.Activate(new CodeInjection(process.RA(0x4287CB, 0x41D93D), 7, newBytes));
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF9, 0, 0x75, 7, 0xB9, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF9, 0, 0x75, 5, 0xB9, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;

            mMemoryEdits.Activate(new CodeInjection(process.RA(0x429F9B, 0x41F117), 11, newBytes));
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;

            mMemoryEdits.Activate(new CodeInjection(process.RA(0x429CCB, 0x41EE4B), 7, newBytes));
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;

            mMemoryEdits.Activate(new CodeInjection(process.RA(0x429D01, 0x41EE81), 7, newBytes));
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xFA, 0, 0x75, 7, 0xBA, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xFA, 0, 0x75, 5, 0xBA, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;
            
            mMemoryEdits.Activate(new CodeInjection(process.RA(0x42939B, 0x41E5DB), 6, newBytes));
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;
            
            mMemoryEdits.Activate(new CodeInjection(process.RA(0x4295E2, 0x41E7D3), 7, newBytes));
            newBytes = Hack.ByteArrayMerge(
                0x83, 0xF8, 0, 0x75, 7, 0xB8, 0, 0, 0, 0, 0xEB, 0xA, 0x83, 0xF8, 0, 0x75, 5, 0xB8, 0, 0, 0, 0);
            newBytes[6] = (byte)mTribe;
            newBytes[14] = (byte)mTribe;
            
            mMemoryEdits.Activate(new CodeInjection(process.RA(0x428AFA, 0x41DC6A), 6, newBytes));

            // Table entries indexed by tribe number, with entry 0 as the fixed partner of the
            // swap.
            var swapTribes = new[] { 287, 296, 298, 297 };

            // Exchanges two 4-byte values in a table of 4-byte entries: entry 287 and the chosen
            // tribe's entry. For Dakini (1) the partner is entry 296, so the swap is between byte
            // offsets 1148 and 1184 from the table base.
            mMemoryEdits.Activate(new MemorySwap(process.RA(0x95B140, 0x972BA8) + (uint)swapTribes[0] * 4, process.RA(0x95B140, 0x972BA8) + (uint)swapTribes[(int)mTribe] * 4, 4));
        }

        public override void Deactivate(PopulousProcess process)
        {
            // Reverts every edit registered by the last Activate.
            mMemoryEdits.DeactivateAll();
        }
    }
}
