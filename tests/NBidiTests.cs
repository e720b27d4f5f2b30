/*
 * Checks the NBidi lookups against known Unicode characters: mirrored bracket pairs, and the bidi
 * type, general category, canonical class, decomposition and composition read from the character
 * data.
 */
using NBidi;
using Xunit;
using static NBidi.UnicodeCharacterDataResolver;

namespace Tests
{
	public class NBidiTests
	{
		[Fact]
		public void MirrorsPairBothWaysAndLeaveOthers()
		{
			Assert.Equal(')', BidiCharacterMirrorResolver.GetBidiCharacterMirror('('));
			// Mirroring works in both directions of a pair, and a character with no mirror comes
			// back unchanged.
			Assert.Equal('⦸', BidiCharacterMirrorResolver.GetBidiCharacterMirror('⊘'));
			Assert.Equal('⊘', BidiCharacterMirrorResolver.GetBidiCharacterMirror('⦸'));
			Assert.Equal('a', BidiCharacterMirrorResolver.GetBidiCharacterMirror('a'));
		}

		[Fact]
		public void CharacterDataComesFromTheBidiAsset()
		{
			// The six characters are Latin A, Hebrew alef, Arabic alef, Arabic-Indic digit one, a
			// combining acute accent and the right-to-left isolate mark.
			Assert.Equal(new[] { BidiCharacterType.L, BidiCharacterType.R, BidiCharacterType.AL, BidiCharacterType.AN, BidiCharacterType.NSM, BidiCharacterType.RLI },
				System.Array.ConvertAll("A\u05D0\u0627\u0661\u0301\u2067".ToCharArray(), GetBidiCharacterType));
			Assert.Equal(UnicodeGeneralCategory.Ll, GetUnicodeGeneralCategory('a'));
			Assert.Equal(UnicodeGeneralCategory.Lo, GetUnicodeGeneralCategory('\u4E2D'));
			Assert.Equal(UnicodeGeneralCategory.Cn, GetUnicodeGeneralCategory('\u0378'));
			Assert.Equal(UnicodeCanonicalClass.A, GetUnicodeCanonicalClass('\u0301'));
			Assert.Equal(UnicodeCanonicalClass.NR, GetUnicodeCanonicalClass('a'));
			Assert.Equal(UnicodeDecompositionType.Canonical, GetUnicodeDecompositionType('é'));
			Assert.Equal(UnicodeDecompositionType.Fraction, GetUnicodeDecompositionType('½'));
			Assert.Equal(UnicodeDecompositionType.None, GetUnicodeDecompositionType('a'));
			Assert.Equal("1\u20442", GetUnicodeDecompositionMapping('½'));
			Assert.Null(GetUnicodeDecompositionMapping('a'));
			// A pair with no composition comes back as U+FFFF, as x followed by the combining
			// acute does.
			Assert.Equal('é', Compose("e\u0301"));
			Assert.Equal('\uFFFF', Compose("x\u0301"));
			Assert.Equal('\uFFFF', Compose("\u0915\u093C")); // U+0958 is a composition exclusion
		}
	}
}
