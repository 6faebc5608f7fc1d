using System.IO;

namespace RENDALOR.Tools.Utilities
{
    public static class StreamExtensions
    {
        /// <summary>
        /// The rest of the stream copied into memory, positioned at its start.
        /// </summary>
        public static MemoryStream ToMemoryStream(this Stream stream)
        {
            var memory = new MemoryStream();
            stream.CopyTo(memory);
            memory.Position = 0;
            return memory;
        }
    }
}
