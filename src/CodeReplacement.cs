namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Writes code over a run of instructions, filling the rest of the run with 0x90 (nop).
    /// </summary>
    public class CodeReplacement : MemorySet
    {
        public CodeReplacement(uint address, int length, byte[] code)
            : base(address, 0x90, length)
        {
            code.CopyTo(mBytes, 0);
        }
    }
}
