/*
 * Writes a single byte into the running game to change how sprites are drawn, and runs only under
 * hardware rendering. Activate makes the edit through a new MemoryEditManager, and Deactivate
 * reverts it through the same manager.
 */
using System;

namespace VelriTra.PopEnhance.Patches
{
    public class TextureFix : Patch
    {
        private MemoryEditManager mMemoryEdits;

        public override string Name
        {
            get { return "Texture Fix"; }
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
            get { return "Removes graphical anomalies when drawing sprites."; }
        }

        public override string Category
        {
            get { return "Display"; }
        }

        public override bool SoftwareSupported
        {
            get { return false; }
        }

        public override bool HardwareSupported
        {
            get { return true; }
        }

        public override bool AffectsMultiplayer
        {
            get { return false; }
        }

        public override void Activate(PopulousProcess process)
        {
            mMemoryEdits = new MemoryEditManager(process);
            // Writes one byte of value 0x3F at a fixed address, with no rendering-mode lookup
            // because only hardware rendering is supported.
            mMemoryEdits.Activate(new MemorySet(0x5177BC, 0x3F, 1));
        }

        public override void Deactivate(PopulousProcess process)
        {
            mMemoryEdits.DeactivateAll();
        }
    }
}
