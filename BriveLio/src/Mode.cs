/*
 * Single-bit flags packed into one byte and combined with bitwise OR; the eight nonzero values
 * occupy bits zero through seven.
 */
namespace BriveLio
{
  public static class Mode
  {
    /// <summary>
    /// Zero, not a bit: OR-combining means the COMBINE_0_AND_1 bit is clear.
    /// </summary>
    public const byte COMBINE_0_OR_1    = 0;
    public const byte COMBINE_0_AND_1   = 1 << 0;
    public const byte CUTOFF_MAX_0      = 1 << 1;
    public const byte CUTOFF_MIN_0      = 1 << 2;
    public const byte CUTOFF_MAX_1      = 1 << 3;
    public const byte CUTOFF_MIN_1      = 1 << 4;
    public const byte AZIMUTH_ADJUST_0  = 1 << 5;
    public const byte AZIMUTH_ADJUST_1  = 1 << 6;
    public const byte AZIMUTH_ADJUST_2  = 1 << 7;
  }
}
