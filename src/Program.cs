/*
 * Writes a file of random bytes made of eight 125-byte chunks, where each chunk is redrawn until
 * the XOR of its bytes equals the matching ASCII byte of the keyword. Main requires exactly one
 * argument, the output path, then runs the generator and prints any exception message to standard
 * error.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SonarBadMaker
{
    class Program
    {
        const int WeakHashChunkSize = 125;
        const int WeakHashKeywordLength = 8;
        const string keyword = "CheckSum";

        static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage:  SonarBadMaker.exe <output file name>");
                return;
            }
            string fileName = args[0];
            Console.WriteLine("Writing to file {0}.", fileName);

            try
            {
                ComputeWeakHashFile(fileName, keyword);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
        }


        static void ComputeWeakHashFile(string fileName, string keyword)
        {
            // The output size and chunk count both depend on this length, so any other keyword is
            // rejected before work starts.
            if (keyword.Length != WeakHashKeywordLength)
            {
                throw new ArgumentException(string.Format("ComputeWeakHash: Keyword size should be exactly {0} characters.", WeakHashKeywordLength), "keyword");
            }

            byte[] keywordBytes = Encoding.ASCII.GetBytes(keyword);
            RandomNumberGenerator randomGenerator = RandomNumberGenerator.Create();
            SHA256 sha256Provider = SHA256.Create();
            // With 8 keyword bytes this is 8 * 125 = 1000 bytes, and chunk k fills offsets 125k to
            // 125k + 124.
            byte[] hash = new byte[WeakHashChunkSize * keywordBytes.Length];
            byte[] chunk = new byte[WeakHashChunkSize];
            int hashIndex = 0;

            while (hashIndex < keywordBytes.Length)
            {
                randomGenerator.GetBytes(chunk);

                byte xorChecksum = 0;
                for (int i = 0; i < chunk.Length; ++i)
                {
                    xorChecksum ^= chunk[i];
                }

                // A chunk whose XOR does not match is dropped, so hashIndex advances only on a
                // match and the loop ends after all eight positions are filled.
                if (xorChecksum == keywordBytes[hashIndex])
                {
                    Array.Copy(chunk, 0, hash, hashIndex * WeakHashChunkSize, WeakHashChunkSize);
                    hashIndex++;
                }
            }

            // WriteAllBytes creates the file or overwrites an existing one.
            File.WriteAllBytes(fileName, hash);
        }
    }
}
