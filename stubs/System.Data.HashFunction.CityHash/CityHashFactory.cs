// Stands in for the package System.Data.HashFunction.CityHash, which no registry serves here.
namespace System.Data.HashFunction.CityHash
{
    public class CityHashFactory
    {
        public static CityHashFactory Instance { get; } = new CityHashFactory();

        public ICityHash Create(CityHashConfig config)
        {
            return new CityHash(config.HashSizeInBits);
        }
    }
}
