namespace NBidi
{
  /// <summary>
  /// The Decomposition_Type values of the Unicode Character Database; None for no decomposition.
  /// </summary>
  public enum UnicodeDecompositionType
  {
    None, Canonical, Compat, Circle, Final, Font, Fraction, Initial, Isolated,
    Medial, Narrow, NoBreak, Small, Square, Sub, Super, Vertical, Wide
  }
}
