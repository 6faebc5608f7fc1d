// Stands in for the package System.Data.HashFunction.CityHash, which no registry serves here.
namespace System.Data.HashFunction
{
    /// <summary>A computed hash.</summary>
    public interface IHashValue
    {
        byte[] Hash { get; }
    }

    internal class HashValue : IHashValue
    {
        public HashValue(byte[] hash)
        {
            Hash = hash;
        }

        public byte[] Hash { get; }
    }
}
