namespace NBidi
{
  /// <summary>
  /// The Canonical_Combining_Class values of the Unicode Character Database, each with its number.
  /// </summary>
  public enum UnicodeCanonicalClass
  {
    NR = 0, OV = 1, HANR = 6, NK = 7, KV = 8, VR = 9,
    CCC10 = 10, CCC11, CCC12, CCC13, CCC14, CCC15, CCC16, CCC17, CCC18, CCC19, CCC20,
    CCC21, CCC22, CCC23, CCC24, CCC25, CCC26, CCC27, CCC28, CCC29, CCC30, CCC31, CCC32,
    CCC33, CCC34, CCC35, CCC36,
    CCC84 = 84, CCC91 = 91, CCC103 = 103, CCC107 = 107, CCC118 = 118, CCC122 = 122,
    CCC129 = 129, CCC130 = 130, CCC132 = 132,
    ATBL = 200, ATB = 202, ATA = 214, ATAR = 216, BL = 218, B = 220, BR = 222,
    L = 224, R = 226, AL = 228, A = 230, AR = 232, DB = 233, DA = 234, IS = 240
  }
}
