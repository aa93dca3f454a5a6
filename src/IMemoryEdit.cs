namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Describes a class which provides a general purpose memory editing interface and 
    /// works with <see cref="MemoryEditManager"/>.
    /// </summary>
    public interface IMemoryEdit
    {
        /// <summary>
        /// Gets or sets the <see cref="PopulousProcess"/> this memory edit should use.
        /// </summary>
        PopulousProcess Process { get; set; }

        /// <summary>
        /// Performs the activate action of this memory edit. The property <see cref="Process"/>
        /// will have been set prior to calling this method. 
        /// </summary>
        void Activate();

        /// <summary>
        /// Performs the deactivate action of this memory edit. The property <see cref="Process"/>
        /// may be stale at this point. Please deal with a disposed <see cref="VelriTra.PopEnhance.PopulousProcess"/> class.
        /// </summary>
        void Deactivate();
    }
}
