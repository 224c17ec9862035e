/*
 * Pairs the bytes of one rendered input file with the bytes of its matching point array file.
 */
namespace IxbeRio.ScapDrarevex.Scap;

public class ScapInput
{
    public ScapInput(byte[] scapInBytes, byte[] scapArrBytes)
    {
        ScapInBytes = scapInBytes;
        ScapArrBytes = scapArrBytes;
    }

    public byte[] ScapInBytes { get; set; }

    public byte[] ScapArrBytes { get; set; }
}
