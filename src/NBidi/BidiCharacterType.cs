namespace NBidi
{
  /// <summary>
  /// The Bidi_Class values of the Unicode Character Database, in the order of UAX #9's table.
  /// </summary>
  public enum BidiCharacterType
  {
    L, R, AL,
    EN, ES, ET, AN, CS, NSM, BN,
    B, S, WS, ON,
    LRE, LRO, RLE, RLO, PDF, LRI, RLI, FSI, PDI
  }
}
