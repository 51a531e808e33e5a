/// <summary>
/// Bits of iterateLine.iShieldActiveMask that a power-up sets. The mask power-up sets 16, which
/// chargers, thwomps, spitters and search lights test to go blind.
/// </summary>
public enum powerupType {
	NegateChargers = 16
}
