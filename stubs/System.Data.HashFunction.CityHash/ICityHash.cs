// Stands in for the package System.Data.HashFunction.CityHash, which no registry serves here.
using System.IO.Hashing;

namespace System.Data.HashFunction.CityHash
{
    public interface ICityHash
    {
        IHashValue ComputeHash(byte[] data);
    }

    /// <summary>
    /// Hashes with xxHash of the configured width (System.IO.Hashing), not with CityHash itself:
    /// the same input always gives the same value, of 4, 8 or 16 bytes.
    /// </summary>
    internal class CityHash : ICityHash
    {
        private readonly int _hashSizeInBits;

        public CityHash(int hashSizeInBits)
        {
            if (hashSizeInBits != 32 && hashSizeInBits != 64 && hashSizeInBits != 128)
            {
                throw new ArgumentOutOfRangeException(nameof(hashSizeInBits), hashSizeInBits, "Hash size must be 32, 64 or 128 bits.");
            }

            _hashSizeInBits = hashSizeInBits;
        }

        public IHashValue ComputeHash(byte[] data)
        {
            switch (_hashSizeInBits)
            {
                case 32:
                    return new HashValue(XxHash32.Hash(data));
                case 64:
                    return new HashValue(XxHash64.Hash(data));
                default:
                    return new HashValue(XxHash128.Hash(data));
            }
        }
    }
}
