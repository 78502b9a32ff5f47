using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

namespace MemoryMap
{
    public abstract class SharedMemory
    {
        /// <summary>
        /// The folder of the files behind the maps: the temp folder, which TMPDIR sets here.
        /// </summary>
        public static string folder = Path.GetTempPath();
    }

    /// <summary>
    /// One block of the simulator's shared memory, laid out as T. Mono keeps a named memory map
    /// inside one process, so each block is backed by a file that the gauge and the simulator both
    /// map, on Windows as here.
    /// </summary>
    public class SharedMemory<T> : SharedMemory where T : struct
    {
        public static T data;

        private static readonly int size = Marshal.SizeOf(typeof(T));
        private static MemoryMappedFile map;
        private static MemoryMappedViewAccessor view;

        /// <summary>
        /// Opens the block's file, creating it full of zeros where it does not exist yet.
        /// </summary>
        public static void openOrCreate()
        {
            view?.Dispose();
            map?.Dispose();
            var file = new FileStream(Path.Combine(folder, $"FuelGauge.{typeof(T).FullName}.map"),
                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
            if (file.Length < size)
            {
                file.SetLength(size);
            }
            map = MemoryMappedFile.CreateFromFile(file, null, size, MemoryMappedFileAccess.ReadWrite, null,
                HandleInheritability.None, false);
        }

        /// <summary>
        /// Readies the block for reading: new memory reads as zeros and empty text.
        /// </summary>
        public static void initialize()
        {
            view = map.CreateViewAccessor(0, size);
        }

        /// <summary>
        /// Copies the block's current values into data.
        /// </summary>
        public static void read()
        {
            var bytes = new byte[size];
            view.ReadArray(0, bytes, 0, size);
            var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            data = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            handle.Free();
        }

        /// <summary>
        /// Copies data into the block: the simulator's side.
        /// </summary>
        public static void write()
        {
            var bytes = new byte[size];
            var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            Marshal.StructureToPtr(data, handle.AddrOfPinnedObject(), false);
            handle.Free();
            view.WriteArray(0, bytes, 0, size);
            view.Flush();
        }
    }
}
