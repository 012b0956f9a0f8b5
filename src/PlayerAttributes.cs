/// <summary>
/// Two player attribute values stored in an unsigned 32-bit enum.
/// </summary>
public enum PlayerAttributes : uint
{
    Alien = 4294901760,
	Predator = 65535
}
