namespace NBidi
{
  /// <summary>
  /// The General_Category values of the Unicode Character Database.
  /// </summary>
  public enum UnicodeGeneralCategory
  {
    Lu, Ll, Lt, Lm, Lo,
    Mn, Mc, Me,
    Nd, Nl, No,
    Pc, Pd, Ps, Pe, Pi, Pf, Po,
    Sm, Sc, Sk, So,
    Zs, Zl, Zp,
    Cc, Cf, Cs, Co, Cn
  }
}
