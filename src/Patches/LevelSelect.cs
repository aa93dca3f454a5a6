/*
 * Turns the tutorial entry into a level selection screen. Activate picks one of two fixed
 * machine-code blocks by the process's rendering mode, injects it at an address chosen through
 * process.RA, and renames language string 299 to "Level Select". Both edits go through a
 * MemoryEditManager created in Activate, and Deactivate passes them all to DeactivateAll.
 * Deactivate therefore needs a prior Activate, because mMemoryEdits is only assigned there.
 */
using System;

namespace VelriTra.PopEnhance.Patches
{
    public class LevelSelect : Patch
    {
        private MemoryEditManager mMemoryEdits;

        public override string Name { get { return "Level Select"; } }
        public override string Author { get { return "Alex"; } }
        public override Version Version { get { return new Version(1, 0); } }
        public override string Description { get { return "Turns the tutorial into a level selection screen."; } }
        public override string Category { get { return "Enhancements";  } }
        public override bool SoftwareSupported { get { return true; } }
        public override bool HardwareSupported { get { return true; } }
        public override bool AffectsMultiplayer { get { return false; } }

        public override void Activate(PopulousProcess process)
        {
            mMemoryEdits = new MemoryEditManager(process);

            byte[] bytes;
            // The two blocks have the same length and layout, so the injection call below is the
            // same in either mode.
            if (process.RenderingMode == RenderingMode.Software)
            {
                bytes = new byte[] {
                    0xb8, 0xc0, 0xa3, 0x45, 0x00,
                    0x6a, 0x0f,
                    0xff, 0xd0,
                    0x83, 0xc4, 0x04,
                    0xc3

                };
            }
            else
            {
                bytes = new byte[] {
                    0xb8, 0x50, 0x06, 0x4e, 0x00,
                    0x6a, 0x0f,
                    0xff, 0xd0,
                    0x83, 0xc4, 0x04,
                    0xc3

                };
            }

            // The length of 5 matches the five bytes that TestLevel fills at this same RA address.
            mMemoryEdits.Activate(new CodeInjection(process.RA(0x4d1560, 0x4c5a40), 5, bytes));
            mMemoryEdits.Activate(new SetLanguage(299, "Level Select"));
        }

        public override void Deactivate(PopulousProcess process)
        {
            // Every edit made in Activate was registered with this manager, so a single call
            // covers both.
            mMemoryEdits.DeactivateAll();
        }
    }
}
