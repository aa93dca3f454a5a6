using System.Collections.Generic;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Activates memory edits against one process and keeps them, so that they can all be undone
    /// together.
    /// </summary>
    public class MemoryEditManager
    {
        private PopulousProcess mProcess;
        private List<IMemoryEdit> mEdits = new List<IMemoryEdit>();

        public MemoryEditManager(PopulousProcess process)
        {
            mProcess = process;
        }

        /// <summary>
        /// Sets the edit's process, activates it and records it.
        /// </summary>
        /// <param name="edit">The memory edit to activate.</param>
        public void Activate(IMemoryEdit edit)
        {
            edit.Process = mProcess;
            edit.Activate();
            mEdits.Add(edit);
        }

        /// <summary>
        /// Deactivates every recorded edit, newest first, so that edits over the same bytes put
        /// back what stood there before each of them, and forgets them.
        /// </summary>
        public void DeactivateAll()
        {
            for (int i = mEdits.Count - 1; i >= 0; i--)
            {
                mEdits[i].Deactivate();
            }
            mEdits.Clear();
        }
    }
}
