/// <summary>
/// Combinable flag bits 24 to 26; None means no bit is set.
/// </summary>
[System.FlagsAttribute]
public enum tk2dTileFlags
{
    None = 0,
    FlipX = 1 << 24, // 0x1000000
    FlipY = 1 << 25, // 0x2000000
    Rot90 = 1 << 26, // 0x4000000
}
