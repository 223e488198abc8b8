/*
 * Computes a 16-byte MD5 digest in managed code. GetMD5Hash resets the running state in _hash.
 * MD5AddData buffers the input and compresses each full 64-byte block through MD5HashBlock.
 * MD5Calculate then pads the leftover bytes in _lastBlock, appends the bit length and compresses
 * the final one or two blocks. Both fields are overwritten on every call.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TelneRio
{
class tvCryptography
{
    public enum HASH_TYPE
    {
        HASH_MD5,
        HASH_SHA1
    }
    /// <summary>
    /// h0 to h3 are the chaining words, bytesSoFar is the total input length in bytes, and
    /// partialBlock holds the bytes not yet compressed.
    /// </summary>
    public struct HASH_SUM
    {
        public uint h0;
        public uint h1;
        public uint h2;
        public uint h3;
        public uint bytesSoFar;
        public byte[] partialBlock;
        public HASH_TYPE hashType;
    }
    private HASH_SUM _hash; 

    /// <summary>
    /// Must run before data is added; it starts with an empty 64-byte buffer.
    /// </summary>
    private void MD5Initialize( ref HASH_SUM theSum )
    {
        theSum.h0 = 0x67452301;
        theSum.h1 = 0xefcdab89;
        theSum.h2 = 0x98badcfe;
        theSum.h3 = 0x10325476;

        theSum.bytesSoFar = 0;

        theSum.hashType = HASH_TYPE.HASH_MD5;
        theSum.partialBlock = new byte[ 64 ];
    }

    private UInt32 RotateLeft( UInt32 value, int count )    { return ( ( value << count ) | ( value >> ( 32 - count ) ) ); }
    private UInt32 RotateRight( UInt32 value, int count )    { return ( ( value >> count ) | ( value << ( 32 - count ) ) ); }

    /// <summary>
    /// Per-step rotation amounts; _MD5_k below holds the per-step added constants, and both are
    /// indexed by step.
    /// </summary>
    byte[] _MD5_r    = new byte[]{ 7, 12, 17, 22,  7, 12, 17, 22,  7, 12, 17, 22,  7, 12, 17, 22,
                                 5,  9, 14, 20,  5,  9, 14, 20,  5,  9, 14, 20,  5,  9, 14, 20,
                                 4, 11, 16, 23,  4, 11, 16, 23,  4, 11, 16, 23,  4, 11, 16, 23,
                                 6, 10, 15, 21,  6, 10, 15, 21,  6, 10, 15, 21,  6, 10, 15, 21 };

    UInt32[] _MD5_k = new UInt32[] { 0xd76aa478, 0xe8c7b756, 0x242070db, 0xc1bdceee,
                                 0xf57c0faf, 0x4787c62a, 0xa8304613, 0xfd469501,
                                 0x698098d8, 0x8b44f7af, 0xffff5bb1, 0x895cd7be,
                                 0x6b901122, 0xfd987193, 0xa679438e, 0x49b40821,
                                 0xf61e2562, 0xc040b340, 0x265e5a51, 0xe9b6c7aa,
                                 0xd62f105d, 0x02441453, 0xd8a1e681, 0xe7d3fbc8,
                                 0x21e1cde6, 0xc33707d6, 0xf4d50d87, 0x455a14ed,
                                 0xa9e3e905, 0xfcefa3f8, 0x676f02d9, 0x8d2a4c8a,
                                 0xfffa3942, 0x8771f681, 0x6d9d6122, 0xfde5380c,
                                 0xa4beea44, 0x4bdecfa9, 0xf6bb4b60, 0xbebfbc70,
                                 0x289b7ec6, 0xeaa127fa, 0xd4ef3085, 0x04881d05,
                                 0xd9d4d039, 0xe6db99e5, 0x1fa27cf8, 0xc4ac5665,
                                 0xf4292244, 0x432aff97, 0xab9423a7, 0xfc93a039,
                                 0x655b59c3, 0x8f0ccc92, 0xffeff47d, 0x85845dd1,
                                 0x6fa87e4f, 0xfe2ce6e0, 0xa3014314, 0x4e0811a1,
                                 0xf7537e82, 0xbd3af235, 0x2ad7d2bb, 0xeb86d391 };

    byte[] _lastBlock = new byte[ 64 ];

    /// <summary>
    /// Compresses one 64-byte block over 64 steps on working copies a to d, then adds them back
    /// into the chaining words.
    /// </summary>
    private void MD5HashBlock( ref byte[] data, ref UInt32 h0, ref UInt32 h1, ref UInt32 h2, ref UInt32 h3 )
    {
        UInt32 a, b, c, d;
        UInt32 f;
        UInt32 x;
        UInt32 temp;

        byte g;

        a = h0;
        b = h1;
        c = h2;
        d = h3;

        for ( g = 0; g < 64; g++ )
        {
            byte j;

            // Each 16-step group has its own function f and its own message word order j; at step
            // 17, j is (5*17+1)&15 = 6.
            if ( g <= 15 )
            {
                f = ( b & c ) | ( ( ~b ) & d );
                j = g;
            }
            else if ( g > 15 && g <= 31 )
            {
                f = ( d & b ) | ( ( ~d ) & c );
                j = ( byte )( ( 5 * g + 1 ) & 0x0f );
            }
            else if ( g > 31 && g <= 47 )
            {
                f = b ^ c ^ d;
                j = ( byte )( ( 3 * g + 5 ) & 0x0f );
            }
            else
            {
                f = c ^ ( b | ( ~d ) );
                j = ( byte )( ( 7 * g ) & 0x0f );
            }

            // The working words rotate one place: old d becomes a, c moves to d, b moves to c, and
            // b takes the new sum.
            temp = d;
            d = c;
            c = b;

            // The word index becomes a byte offset, and the word is read in the machine's byte
            // order.
            j *= 4;
            x = a + f + _MD5_k[ g ] + BitConverter.ToUInt32( data, j );
            b = b + RotateLeft( x, _MD5_r[ g ] );

            a = temp;
        }

        h0 += a;
        h1 += b;
        h2 += c;
        h3 += d;
    }

    private void MD5AddData( ref HASH_SUM theSum, ref byte[] data, UInt32 len )
    {
        UInt32 i;
        UInt32 j;

        j = 0;
        // New bytes start at the old length mod 64; after 70 bytes, they start at 6.
        i = theSum.bytesSoFar & 0x3f;
        theSum.bytesSoFar += len;

        while ( len != 0 )
        {
            theSum.partialBlock[ i++ ] = data[ j++ ];
            // A full buffer is compressed at once and refilled from the start.
            if ( i == 64 )
            {
                this.MD5HashBlock( ref theSum.partialBlock, ref theSum.h0, ref theSum.h1, ref theSum.h2, ref theSum.h3 );
                i = 0;
            }
            len--;
        }
    }


    /// <summary>
    /// Works on copies of the chaining words, so theSum is left unchanged.
    /// </summary>
    private byte[] MD5Calculate( ref HASH_SUM theSum )
    {
        UInt32 h0_, h1_, h2_, h3_;
        byte lastPos;
        UInt32 aPos;
        UInt32 poolUsed;

        byte[] pHash = new byte[ 16 ];


        h0_ = theSum.h0;
        h1_ = theSum.h1;
        h2_ = theSum.h2;
        h3_ = theSum.h3;

        aPos = 0;
        poolUsed = theSum.bytesSoFar & 0x3f;
        lastPos = 0;
        while ( aPos != poolUsed )
        {
            _lastBlock[ lastPos++ ] = theSum.partialBlock[ aPos++ ];
        }

        // The 0x80 marker follows the leftover bytes; bytes 56 to 63 are kept for the length.
        _lastBlock[ lastPos++ ] = 0x80;

        // When no room is left for the length, this block is zero-filled and hashed, and the
        // length goes in a second block. With 60 leftover bytes the marker ends at 61, so two
        // blocks are needed; with 55 it ends at 56 and fits in one.
        if ( lastPos > 56 )
        {
            while ( lastPos < 64 )
            {
                _lastBlock[ lastPos++ ] = 0;
            }
            MD5HashBlock( ref _lastBlock, ref h0_, ref h1_, ref h2_, ref h3_ );
            lastPos = 0;
        }

        while ( lastPos < 56 )
        {
            _lastBlock[ lastPos++ ] = 0;
        }

        // Bit length, low byte first: for 3 input bytes, byte 56 is 24 and the rest are zero.
        _lastBlock[ 56 ] = ( byte )( theSum.bytesSoFar << 3 );
        _lastBlock[ 57 ] = ( byte )( theSum.bytesSoFar >> 5 );
        _lastBlock[ 58 ] = ( byte )( theSum.bytesSoFar >> 13 );
        _lastBlock[ 59 ] = ( byte )( theSum.bytesSoFar >> 21 );
        _lastBlock[ 60 ] = ( byte )( theSum.bytesSoFar >> 29 );
        _lastBlock[ 61 ] = 0;
        _lastBlock[ 62 ] = 0;
        _lastBlock[ 63 ] = 0;

        MD5HashBlock( ref _lastBlock, ref h0_, ref h1_, ref h2_, ref h3_ );

        BitConverter.GetBytes( h0_ ).CopyTo( pHash, 0 );
        BitConverter.GetBytes( h1_ ).CopyTo( pHash, 4 );
        BitConverter.GetBytes( h2_ ).CopyTo( pHash, 8 );
        BitConverter.GetBytes( h3_ ).CopyTo( pHash, 12 );

        return ( pHash );
    }

    public byte[] GetMD5Hash( ref byte[] dataBuffer )
    {
        // Resetting first means each call hashes only dataBuffer.
        MD5Initialize( ref _hash );
        MD5AddData( ref _hash, ref dataBuffer, ( uint )( dataBuffer.Length ) );
        return ( this.MD5Calculate( ref _hash ) );
    }
}
}
