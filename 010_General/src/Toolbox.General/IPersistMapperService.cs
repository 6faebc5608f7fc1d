/*
 * Reads a T from a stream and writes a T to a stream.
 */
using System.IO;

namespace Toolbox.General
{
    public interface IPersistMapperService<T>
    {
        T FromStream(Stream stream);
        void ToStream(T docSnapshot, Stream stream);
    }
}
