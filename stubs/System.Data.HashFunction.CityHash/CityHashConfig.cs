// Stands in for the package System.Data.HashFunction.CityHash, which no registry serves here.
namespace System.Data.HashFunction.CityHash
{
    /// <summary>Settings of a hasher: the hash width, 32, 64 or 128 bits.</summary>
    public class CityHashConfig
    {
        public int HashSizeInBits { get; set; } = 32;
    }
}
