using System;
using System.ComponentModel;
using System.Xml;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Represents a patch that can be applied to externally executing populous process.
    /// </summary>
    public abstract class Patch
    {
        /// <summary>
        /// Active and Selected are plain flags that nothing in this class sets. Callers keep them
        /// in step with Activate, Deactivate and the user's choice.
        /// </summary>
        private bool mActive = false;
        private bool mSelected = false;

        [Category("Information")]
        [Description("The name of the patch.")]
        public abstract string Name { get; }
        
        [Category("Information")]
        [Description("The author of the patch.")]
        public abstract string Author { get; }
        
        [Category("Information")]
        [Description("The version of the patch. In multiplayer different patch versions could result in players being out of sync. Version is taken into account by the patch hash.")]
        public abstract Version Version { get; }

        [Browsable(false)]
        public abstract string Description { get; }

        [Category("Supports")]
        [DisplayName("Software")]
        [Description("Whether or not the patch can be used on the software rendered version of the game.")]
        public abstract bool SoftwareSupported { get; }

        [Category("Supports")]
        [DisplayName("Hardware")]
        [Description("Whether or not the patch can be used on the hardware rendered version of the game.")]
        public abstract bool HardwareSupported { get; }

        public abstract void Activate(PopulousProcess process);
        public abstract void Deactivate(PopulousProcess process);

        #region Optional
        [Browsable(false)]
        public virtual string Category
        {
            // Patches that do not override this are grouped under "Misc.".
            get { return "Misc."; }
        }

        [Category("Information")]
        [DisplayName("Affects multiplayer")]
        [Description("Whether or not this patch will affect the gameplay of a multiplayer game or is just relative to the player that uses it.")]
        public abstract bool AffectsMultiplayer { get; }
        #endregion

        #region Hidden
        /// <summary>
        /// Whether or not the patch is in effect.
        /// </summary>
        [Browsable(false)]
        public bool Active
        {
            get { return mActive; }
            set { mActive = value; }
        }

        /// <summary>
        /// Whether or the patch is currently enabled.
        /// </summary>
        [Browsable(false)]
        public bool Selected
        {
            get { return mSelected; }
            set { mSelected = value; }
        }
        #endregion

        /// <summary>
        /// The hash uses only name and version, so the same patch at a different version hashes
        /// differently. Two patches with equal name and version always hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return (Name.GetHashCode() ^ Version.GetHashCode());
        }

        /// <summary>
        /// By default this does nothing, for patches with no settings. Override it together with
        /// WriteConfig to keep state.
        /// </summary>
        public virtual void ReadConfig(XmlElement element)
        {
        }

        public virtual void WriteConfig(XmlWriter writer)
        {
        }
    }
}
