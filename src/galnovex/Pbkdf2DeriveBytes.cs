/*
 * Derives key bytes from a password with PBKDF2, where each output block is the XOR of
 * iterationCount chained HMAC results keyed by the password. The public constructors use SHA-1,
 * and 1000 iterations when no count is given. Constructors turn a string password into UTF-8
 * bytes, take a salt or generate a random one, and set up the HMAC and block length for the chosen
 * hash. GetBytes treats the output as one continuous stream: it first drains bytes left over from
 * the previous call, then asks ComputeBlock for new blocks under a rising block counter. Setting
 * Salt or IterationCount, or calling Reset, restarts that stream at block 1.
 */
namespace galnovex
{
    using System.Security.Cryptography;
    using System.Text;
    using System;

    internal class Pbkdf2DeriveBytes : DeriveBytes
    {
        private KeyedHashAlgorithm hmac;
        private int hashLength;
        private int iterationCount;
        private byte[] saltValue;
        /// <summary>
        /// Index of the next PBKDF2 block; it starts at 1 and is written big-endian into that
        /// block's HMAC input.
        /// </summary>
        private uint blockNumber;
        /// <summary>
        /// bufferStart to bufferEnd marks unread bytes left in buffer from the last computed block.
        /// Both are zero whenever the buffer is empty, so a new block's leftovers are always stored
        /// from index 0.
        /// </summary>
        private int bufferStart;
        private int bufferEnd;
        private byte[] buffer;
        public Pbkdf2DeriveBytes(string password, int saltSize)
            : this(
                password,
                saltSize,
                1000
            )
        {
        }
        public Pbkdf2DeriveBytes(string password, byte[] salt)
            : this(
                password,
                salt,
                1000
            )
        {
        }
        public Pbkdf2DeriveBytes(string password, int saltSize, int iterations)
            : this(
                Rebex.Security.Cryptography.HashingAlgorithmId.SHA1,
                password, 
                saltSize, 
                iterations
            )
        {
        }
        internal Pbkdf2DeriveBytes(
            Rebex.Security.Cryptography.HashingAlgorithmId algorithm,
            string password, 
            int saltSize, 
            int iterations)
            : base()
        {
            if (saltSize < 0)
            {
                throw new ArgumentOutOfRangeException("saltSize");
            }
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            // The Salt setter rejects fewer than 8 bytes, so a saltSize from 0 to 7 passes the
            // check above but throws ArgumentException when Salt is assigned.
            byte[] randomSalt = new byte[saltSize];
            Rebex.Security.Cryptography.CryptoHelper.CreateRandomNumberGenerator().GetBytes(randomSalt);
            Salt = randomSalt;
            // Both setters call ResetState while hashLength is still zero. The ResetState at the
            // end runs after hashLength is known, and that call is what sizes the buffer.
            IterationCount = iterations;

            Rebex.Security.Cryptography.IHashTransform transform = 
                (new Rebex.Security.Cryptography.HashingAlgorithm(algorithm)).CreateTransform();
            hmac =
                (new Rebex.Security.Cryptography.HMAC(transform,
                    Encoding.UTF8.GetBytes(password)));

            // HashSize is in bits, so shifting right by 3 gives bytes; SHA-1's 160 bits give 20.
            hashLength = (transform.HashSize >> 3);
            ResetState();
        }
        public Pbkdf2DeriveBytes(string password, byte[] salt, int iterations)
            : this(
                Rebex.Security.Cryptography.HashingAlgorithmId.SHA1,
                Encoding.UTF8.GetBytes(password), 
                salt, 
                iterations
            )
        {
        }
        internal Pbkdf2DeriveBytes(
            Rebex.Security.Cryptography.HashingAlgorithmId algorithm,
            teexy password, 
            byte[] salt, 
            int iterations
        ) : this(algorithm, password.wkohp(Rebex.EncodingTools.UTF8), salt, iterations)
        {
        }
        public Pbkdf2DeriveBytes(byte[] password, byte[] salt, int iterations)
            : this(
                Rebex.Security.Cryptography.HashingAlgorithmId.SHA1,
                password,
                salt, 
                iterations
            )
        {
        }
        internal Pbkdf2DeriveBytes(
            Rebex.Security.Cryptography.HashingAlgorithmId algorithm,
            byte[] password, 
            byte[] salt, 
            int iterations)
            : base()
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            Salt = salt;
            IterationCount = iterations;

            Rebex.Security.Cryptography.IHashTransform transform =
                (new Rebex.Security.Cryptography.HashingAlgorithm(algorithm)).CreateTransform();

            hmac = (new Rebex.Security.Cryptography.HMAC(transform, password));

            hashLength = (transform.HashSize >> 3);

            ResetState();
        }
        /// <summary>
        /// Computes U1 as HMAC of the salt followed by the counter, then U2 as HMAC of U1, and so
        /// on up to iterationCount, XORing each into the result. With an iteration count of 1 the
        /// loop is skipped and the block is U1 alone. Each call advances blockNumber so the next
        /// call yields the following block.
        /// </summary>
        private byte[] ComputeBlock()
        {
            byte[] counter = BitConverter.GetBytes(blockNumber);
            // PBKDF2 needs the counter big-endian, so on little-endian hosts block 1 is sent as 00
            // 00 00 01 rather than 01 00 00 00.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(counter, 0, counter.Length);
            }
            hmac.TransformBlock(saltValue, 0, saltValue.Length, saltValue, 0);
            hmac.TransformFinalBlock(counter, 0, counter.Length);

            byte[] current = hmac.Hash;

            // Restarts the HMAC so the ComputeHash calls in the loop do not carry over state from
            // the salt and counter input.
            hmac.Initialize();

            byte[] result = current;

            for (int iteration = 2; iteration <= iterationCount; iteration++)
            {
                current = hmac.ComputeHash(current);
                for (int i = 0; i < hashLength; i++)
                {
                    result[i] = (byte)((int)result[i] ^ current[i]);
                }
            }

            blockNumber++;
            return result;
        }
        
        /// <summary>
        /// Wipes the old buffer before replacing it and rewinds to block 1, so bytes derived under
        /// earlier settings are discarded.
        /// </summary>
        private void ResetState()
        {
            if (buffer != null)
            {
                Array.Clear(buffer, 0, buffer.Length);
            }
            buffer = new byte[hashLength];
            blockNumber = 1;
            bufferStart = 0;
            bufferEnd = 0;
        }
        
        public override void Reset()
        {
            ResetState();
        }
        
        /// <summary>
        /// Returns cb bytes, continuing where the last call stopped. With SHA-1's 20-byte blocks,
        /// GetBytes(30) copies block 1 whole and 10 bytes of block 2, keeping the other 10 in
        /// buffer. A following GetBytes(5) takes 5 of those because cb is less than available.
        /// Another GetBytes(5) takes the last 5 through the copy-all path and computes no new
        /// block.
        /// </summary>
        public override byte[] GetBytes(int cb)
        {
            if (cb <= 0)
            {
                throw new ArgumentOutOfRangeException("cb");
            }

            byte[] result = new byte[cb];
            int available = bufferEnd - bufferStart;
            int written = 0;
            if (available > 0)
            {
                if (cb < available)
                {
                    Array.Copy(buffer, bufferStart, result, 0, cb);
                    bufferStart += cb;
                    return result;
                }

                Array.Copy(buffer, bufferStart, result, 0, available);
                written += available;
                bufferStart = 0;
                bufferEnd = 0;
            }
            while (written < cb)
            {
                byte[] block = ComputeBlock();

                available = cb - written;
                // This is the last block needed, so its unused tail goes to buffer for the next
                // call.
                if (available <= hashLength)
                {
                    Array.Copy(block, 0, result, written, available);
                    Array.Copy(block, available, buffer, bufferStart, hashLength - available);
                    bufferEnd += (hashLength - available);
                    return result;
                }

                Array.Copy(block, 0, result, written, hashLength);
                written += hashLength;
            }
            return result;
        }

        public int IterationCount
        {
            get
            {
                return iterationCount;
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                iterationCount = value;
                ResetState();
            }
        }

        public byte[] Salt
        {
            get
            {
                // The getter returns a copy and the setter clones its input, so a caller's array
                // never aliases the salt in use.
                return ((byte[])saltValue.Clone());
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (value.Length < 8)
                {
                    throw new ArgumentException("Not enough data.", "value");
                }

                saltValue = (byte[])value.Clone();
                ResetState();
            }
        }
    }
}
