namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Indicates the rendering mode of the Populous process
    /// </summary>
    public enum RenderingMode
    {
        /// <summary>
        /// As the zero value, Software is the default of an unset field.
        /// </summary>
        Software,
        Hardware
    };
}
