// Stands in for the 7-Zip LZMA SDK's LZMA helper: decodes an .lzma stream (5 property bytes, 8-byte size, data), handing on to SharpCompress's LZMA decoder.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

public static class LZMA
{
    public static void Decompress(Stream inStream, Stream outStream, Action<long, long> progress)
    {
        byte[] properties = new byte[5];
        byte[] size = new byte[8];
        if (inStream.Read(properties, 0, 5) != 5 || inStream.Read(size, 0, 8) != 8) throw new InvalidDataException("LZMA header too short");
        using (Stream decoder = LzmaStream.Create(properties, inStream, inStream.Length - inStream.Position, BitConverter.ToInt64(size, 0), true))
            decoder.CopyTo(outStream);
        if (progress != null) progress(inStream.Position, outStream.Length);
    }
}
