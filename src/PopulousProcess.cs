using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Represents a process that will communicate with an external populous process.
    /// </summary>
    public class PopulousProcess
    {
        private ProcessMemory mMemory = new ProcessMemory();
        /// <summary>
        /// The mode is Hardware until OpenProcess or StartProcess sets it from the real process, so
        /// RA returns hardware addresses before attaching.
        /// </summary>
        private RenderingMode mRenderMode = RenderingMode.Hardware;

        public RenderingMode RenderingMode
        {
            get { return mRenderMode; }
        }

        public bool HasProcess
        {
            get
            {
                // Check if we have a attached process
                Process process = mMemory.ReadProcess;
                if (process == null)
                    return false;

                // This turns false once the game exits, even though the Process object is still
                // held.
                return !process.HasExited;
            }
        }

        /// <summary>
        /// Determines whether populous is running or not.
        /// </summary>
        public static bool IsRunning
        {
            get { return GetExistingProcess() != null; }
        }

        /// <summary>
        /// Closes the handle to the populous process.
        /// </summary>
        public void CloseProcess()
        {
            // Close Handle
            try
            {
                if (mMemory.ReadProcess == null)
                    return;
                // The memory handle is closed before the Process object is disposed. Any failure
                // here is swallowed, so closing never throws.
                mMemory.CloseHandle();
                mMemory.ReadProcess.Dispose();
                mMemory.ReadProcess = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the address of the rendering mode independent on rendering mode.
        /// </summary>
        /// <param name="software">The address in software.</param>
        /// <param name="hardware">The address in hardware.</param>
        /// <returns></returns>
        public uint RA(uint software, uint hardware)
        {
            // This picks the address for the attached executable: RA(0x95B140, 0x972BA8) gives
            // 0x972BA8 when attached to d3dpoptb. Any other mode gives 0.
            switch (mRenderMode)
            {
                case RenderingMode.Software:
                    return software;
                case RenderingMode.Hardware:
                    return hardware;
                default:
                    return 0;
            }
        }

        public byte[] GetBytes(int address, int size)
        {
            int bytesRead;
            return mMemory.ReadProcessMemory((IntPtr)address, (uint)size, out bytesRead);
        }

        public short GetInt16(int address)
        {
            int bytesRead;
            byte[] bytes = mMemory.ReadProcessMemory((IntPtr)address, 2, out bytesRead);
            return BitConverter.ToInt16(bytes, 0);
        }

        public int GetInt32(int address)
        {
            int bytesRead;
            byte[] bytes = mMemory.ReadProcessMemory((IntPtr)address, 4, out bytesRead);
            return BitConverter.ToInt32(bytes, 0);
        }

        public byte GetInt8(int address)
        {
            int bytesRead;
            byte[] bytes = mMemory.ReadProcessMemory((IntPtr)address, 1, out bytesRead);
            return bytes[0];
        }

        /// <summary>
        /// Opens a process for reading and writing.
        /// </summary>
        /// <returns>True if the process is running and has been opened.</returns>
        public bool OpenProcess()
        {
            Process process = GetExistingProcess();
            if (process != null)
            {
                mMemory.ReadProcess = process;
                mMemory.OpenProcess();
                // The mode comes from the executable name, compared case-insensitively. A name of
                // d3dpoptb means hardware, and any other process from GetExistingProcess is poptb,
                // meaning software.
                if (String.Compare(process.ProcessName, "d3dpoptb", true) == 0)
                {
                    mRenderMode = RenderingMode.Hardware;
                }
                else
                {
                    mRenderMode = RenderingMode.Software;
                }
                return true;
            }
            return false;
        }
        
        private static Process GetExistingProcess()
        {
            Process[] processes;

            // Check for hardware D3D process
            processes = Process.GetProcessesByName("d3dpoptb");
            // Hardware is checked first, so if both executables are running the launcher attaches
            // to d3dpoptb. With several copies, only the first one returned is used.
            if (processes.Length > 0)
                return processes[0];

            // Check for software process
            processes = Process.GetProcessesByName("poptb");
            if (processes.Length > 0)
                return processes[0];

            return null;
        }

        /// <summary>
        /// Starts a new populous process for the specified rendering mode.
        /// </summary>
        /// <param name="renderMode">The rendering mode to load populous.</param>
        public void StartProcess(RenderingMode renderMode)
        {
            string processFilename = "poptb.exe";
            // Any mode other than Hardware starts poptb.exe.
            if (renderMode == RenderingMode.Hardware)
            {
                processFilename = "d3dpoptb.exe";
            }

            Process process = new Process();
            process.StartInfo.FileName = Path.Combine(Settings.PopulousDirectory, processFilename);
            // The working directory is set to the game folder so that relative paths the game
            // opens resolve there.
            process.StartInfo.WorkingDirectory = Settings.PopulousDirectory;

            // Check if file exists
            if (!File.Exists(process.StartInfo.FileName))
            {
                MessageBox.Show(String.Format("'{0}' does not exist.", process.StartInfo.FileName));
                return;
            }

            // The mode and memory handle change only when the start succeeds. A missing file or a
            // failed start leaves any earlier state as it was.
            if (process.Start())
            {
                mRenderMode = renderMode;
                mMemory.ReadProcess = process;
                mMemory.OpenProcess();
            }
            else
            {
                MessageBox.Show("Unable to start Populous");
            }
        }

        /// <summary>
        /// Suspends the external populous process.
        /// </summary>
        public void SuspendProcess()
        {
            mMemory.SuspendProcess();
        }

        /// <summary>
        /// Resumes the external populous process.
        /// </summary>
        public void ResumeProcess()
        {
            mMemory.ResumeProcess();
        }

        /// <summary>
        /// Writes bytes to the external populous process.
        /// </summary>
        /// <param name="address">Where to write in the external process.</param>
        /// <param name="values">The bytes to write.</param>
        public void WriteBytes(int address, params byte[] values)
        {
            int bytesWritten;
            mMemory.WriteProcessMemory((IntPtr)address, values, out bytesWritten);
        }

        public void WriteInt16(int address, UInt16 value)
        {
            int bytesWritten;
            byte[] bytes = BitConverter.GetBytes(value);
            mMemory.WriteProcessMemory((IntPtr)address, bytes, out bytesWritten);
        }

        public void WriteInt16(int address, Int16 value)
        {
            int bytesWritten;
            byte[] bytes = BitConverter.GetBytes(value);
            mMemory.WriteProcessMemory((IntPtr)address, bytes, out bytesWritten);
        }

        public void WriteInt32(int address, UInt32 value)
        {
            int bytesWritten;
            byte[] bytes = BitConverter.GetBytes(value);
            mMemory.WriteProcessMemory((IntPtr)address, bytes, out bytesWritten);
        }

        public void WriteInt32(int address, Int32 value)
        {
            int bytesWritten;
            byte[] bytes = BitConverter.GetBytes(value);
            mMemory.WriteProcessMemory((IntPtr)address, bytes, out bytesWritten);
        }

        public void WriteInt8(int address, byte value)
        {
            int bytesWritten;
            byte[] bytes = new byte[] { value };
            mMemory.WriteProcessMemory((IntPtr)address, bytes, out bytesWritten);
        }

        /// <summary>
        /// Allocates memory in populous's memory for this program to write to.
        /// </summary>
        /// <param name="size">The number of bytes to allocate.</param>
        /// <returns>Returns a pointer to the location in populous's memory.</returns>
        public uint AllocateMemory(uint size)
        {
            // The pointer is narrowed to 32 bits through int, like every address this class passes
            // to the game.
            return (uint)(int)mMemory.AllocateMemory(size);
        }

        /// <summary>
        /// Frees the allocated memory using AllocateMemory.
        /// </summary>
        /// <param name="address"></param>
        public void FreeMemory(uint address)
        {
            mMemory.FreeMemory((IntPtr)address);
        }
    }
}
