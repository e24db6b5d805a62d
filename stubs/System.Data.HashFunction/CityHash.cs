// Stands in for CityHash of the package System.Data.HashFunction.CityHash 1.x (its API: new CityHash(bits),
// byte[] ComputeHash(byte[])), which no registry here serves. It hands on to the xxHash family of System.IO.Hashing,
// by size: XxHash32, XxHash64, XxHash128. Its hashes are not those of CityHash.
using System.IO.Hashing;

namespace System.Data.HashFunction
{
    public class CityHash
    {
        private readonly int _hashSize;

        /// <summary>
        /// A 128-bit hash: the callers turn the hash into a Guid.
        /// </summary>
        public CityHash()
            : this(128)
        {
        }

        /// <summary>
        /// A hash of <paramref name="hashSize"/> bits: 32, 64 or 128.
        /// </summary>
        public CityHash(int hashSize)
        {
            if (hashSize != 32 && hashSize != 64 && hashSize != 128)
                throw new ArgumentOutOfRangeException(nameof(hashSize), "hashSize must be 32, 64 or 128.");
            _hashSize = hashSize;
        }

        public byte[] ComputeHash(byte[] data)
        {
            switch (_hashSize)
            {
                case 32:
                    return XxHash32.Hash(data);
                case 64:
                    return XxHash64.Hash(data);
                default:
                    return XxHash128.Hash(data);
            }
        }
    }
}
