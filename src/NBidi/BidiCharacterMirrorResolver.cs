/*
 * Maps a character to its mirrored counterpart for right-to-left display, such as an opening
 * bracket to a closing one or a less-than sign to greater-than, through a single switch. Most
 * pairs sit next to each other, each direction as its own case, while a few are split across the
 * switch and must be kept in step by hand. Any character not listed comes back unchanged. The
 * class is abstract with a protected constructor and has only this static lookup, so callers use
 * it without an instance.
 */
namespace NBidi {

/// <summary>
/// Abstract with a protected, empty constructor, so it is never created directly; callers only need
/// the static lookup below.
/// </summary>
public abstract class BidiCharacterMirrorResolver
{
	protected BidiCharacterMirrorResolver()
	{
	}

	/// <summary>
	/// Takes one UTF-16 code unit, so characters outside the Basic Multilingual Plane arrive as
	/// surrogate halves, which match no case and are returned as given. A new case must use a
	/// character not already listed, since C# rejects duplicate case labels in one switch.
	/// </summary>
	public static char GetBidiCharacterMirror (char c)
	{
		switch (c) {
		// Pairs here are written in both directions, so mirroring a mirrored character gives back
		// the original: '≤' becomes '≥' and '≥' becomes '≤'.
		case '≤': return '≥';
		case '≥': return '≤';

		case '≦': return '≧';
		case '≧': return '≦';

		case '≨': return '≩';
		case '≩': return '≨';

		case '≪': return '≫';
		case '≫': return '≪';

		case '≮': return '≯';
		case '≯': return '≮';

		case '≰': return '≱';
		case '≱': return '≰';

		case '≲': return '≳';
		case '≳': return '≲';

		case '≴': return '≵';
		case '≵': return '≴';

		case '≶': return '≷';
		case '≷': return '≶';

		case '≸': return '≹';
		case '≹': return '≸';

		case '≺': return '≻';
		case '≻': return '≺';

		case '≼': return '≽';
		case '≽': return '≼';

		case '≾': return '≿';
		case '≿': return '≾';

		case '⊀': return '⊁';
		case '⊁': return '⊀';

		case '⊂': return '⊃';
		case '⊃': return '⊂';

		case '⊄': return '⊅';
		case '⊅': return '⊄';

		case '⊆': return '⊇';
		case '⊇': return '⊆';

		case '⊈': return '⊉';
		case '⊉': return '⊈';

		case '⊊': return '⊋';
		case '⊋': return '⊊';

		case '⊏': return '⊐';
		case '⊐': return '⊏';

		case '⊑': return '⊒';
		case '⊒': return '⊑';

		// '⊘' maps to '⦸', but the reverse case sits at the very end of the switch rather than
		// beside it, so a change to one must be matched there.
		case '⊘': return '⦸';

		case '⊢': return '⊣';
		case '⊣': return '⊢';

		// These four map into the '⫞' to '⫥' block; their reverse cases appear later, right after
		// the '⫕'/'⫖' pair.
		case '⊦': return '⫞';

		case '⊨': return '⫤';

		case '⊩': return '⫣';

		case '⊫': return '⫥';

		case '⊰': return '⊱';
		case '⊱': return '⊰';

		case '⊲': return '⊳';
		case '⊳': return '⊲';

		case '⊴': return '⊵';
		case '⊵': return '⊴';

		case '⊶': return '⊷';
		case '⊷': return '⊶';

		case '⋉': return '⋊';
		case '⋊': return '⋉';

		case '⋋': return '⋌';
		case '⋌': return '⋋';

		// '⋍' maps to '≃'; the reverse case is near the end of the switch, just before '⦸'.
		case '⋍': return '≃';

		case '⋐': return '⋑';
		case '⋑': return '⋐';

		case '⋖': return '⋗';
		case '⋗': return '⋖';

		case '⋘': return '⋙';
		case '⋙': return '⋘';

		case '⋚': return '⋛';
		case '⋛': return '⋚';

		case '⋜': return '⋝';
		case '⋝': return '⋜';

		case '⋞': return '⋟';
		case '⋟': return '⋞';

		case '⋠': return '⋡';
		case '⋡': return '⋠';

		case '⋢': return '⋣';
		case '⋣': return '⋢';

		case '⋤': return '⋥';
		case '⋥': return '⋤';

		case '⋦': return '⋧';
		case '⋧': return '⋦';

		case '⋨': return '⋩';
		case '⋩': return '⋨';

		case '⋪': return '⋫';
		case '⋫': return '⋪';

		case '⋬': return '⋭';
		case '⋭': return '⋬';

		case '⋰': return '⋱';
		case '⋱': return '⋰';

		// Five characters map to five others further on, and the block right after maps them back
		// in the same order, so '⋲' goes to '⋺' and '⋺' back to '⋲'.
		case '⋲': return '⋺';
		case '⋳': return '⋻';
		case '⋴': return '⋼';
		case '⋶': return '⋽';
		case '⋷': return '⋾';

		case '⋺': return '⋲';
		case '⋻': return '⋳';
		case '⋼': return '⋴';
		case '⋽': return '⋶';
		case '⋾': return '⋷';

		case '⌈': return '⌉';
		case '⌉': return '⌈';

		case '⌊': return '⌋';
		case '⌋': return '⌊';

		// Written as escapes rather than literal glyphs; these two code points map to each other
		// like the pairs around them.
		case '\u2329': return '\u232A';
		case '\u232A': return '\u2329';

		case '⩹': return '⩺';
		case '⩺': return '⩹';

		case '⩽': return '⩾';
		case '⩾': return '⩽';

		case '⩿': return '⪀';
		case '⪀': return '⩿';

		case '⪁': return '⪂';
		case '⪂': return '⪁';

		case '⪃': return '⪄';
		case '⪄': return '⪃';

		case '⪋': return '⪌';
		case '⪌': return '⪋';

		case '⪑': return '⪒';
		case '⪒': return '⪑';

		case '⪓': return '⪔';
		case '⪔': return '⪓';

		case '⪕': return '⪖';
		case '⪖': return '⪕';

		case '⪗': return '⪘';
		case '⪘': return '⪗';

		case '⪙': return '⪚';
		case '⪚': return '⪙';

		case '⪛': return '⪜';
		case '⪜': return '⪛';

		case '⪡': return '⪢';
		case '⪢': return '⪡';

		case '⪦': return '⪧';
		case '⪧': return '⪦';

		case '⪨': return '⪩';
		case '⪩': return '⪨';

		case '⪪': return '⪫';
		case '⪫': return '⪪';

		case '⪬': return '⪭';
		case '⪭': return '⪬';

		case '⪯': return '⪰';
		case '⪰': return '⪯';

		case '⪳': return '⪴';
		case '⪴': return '⪳';

		case '⪻': return '⪼';
		case '⪼': return '⪻';

		case '⪽': return '⪾';
		case '⪾': return '⪽';

		case '⪿': return '⫀';
		case '⫀': return '⪿';

		case '⫁': return '⫂';
		case '⫂': return '⫁';

		case '⫃': return '⫄';
		case '⫄': return '⫃';

		case '⫅': return '⫆';
		case '⫆': return '⫅';

		case '⫍': return '⫎';
		case '⫎': return '⫍';

		case '⫏': return '⫐';
		case '⫐': return '⫏';

		case '⫑': return '⫒';
		case '⫒': return '⫑';

		case '⫓': return '⫔';
		case '⫔': return '⫓';

		case '⫕': return '⫖';
		case '⫖': return '⫕';

		// Reverse directions of the four cases next to '⊦' earlier in the switch, completing those
		// pairs.
		case '⫞': return '⊦';

		case '⫣': return '⊩';

		case '⫤': return '⊨';

		case '⫥': return '⊫';

		case '⫬': return '⫭';
		case '⫭': return '⫬';

		case '⫷': return '⫸';
		case '⫸': return '⫷';

		case '⫹': return '⫺';
		case '⫺': return '⫹';

		case '⦃': return '⦄';
		case '⦄': return '⦃';

		case '⦅': return '⦆';
		case '⦆': return '⦅';

		case '⦇': return '⦈';
		case '⦈': return '⦇';

		case '⦉': return '⦊';
		case '⦊': return '⦉';

		case '⦋': return '⦌';
		case '⦌': return '⦋';

		// These four are crossed rather than adjacent: '⦍' pairs with '⦐' and '⦎' with '⦏'.
		case '⦍': return '⦐';
		case '⦎': return '⦏';
		case '⦏': return '⦎';
		case '⦐': return '⦍';

		case '⦑': return '⦒';
		case '⦒': return '⦑';

		case '⦓': return '⦔';
		case '⦔': return '⦓';

		case '⦕': return '⦖';
		case '⦖': return '⦕';

		case '⦗': return '⦘';
		case '⦘': return '⦗';

		case '〈': return '〉';
		case '〉': return '〈';

		case '《': return '》';
		case '》': return '《';

		case '「': return '」';
		case '」': return '「';

		case '『': return '』';
		case '』': return '『';

		case '【': return '】';
		case '】': return '【';

		case '〔': return '〕';
		case '〕': return '〔';

		case '〖': return '〗';
		case '〗': return '〖';

		case '〘': return '〙';
		case '〙': return '〘';

		case '〚': return '〛';
		case '〛': return '〚';

		case '⟝': return '⟞';

		case '⟞': return '⟝';

		case '⟢': return '⟣';

		case '⟣': return '⟢';

		case '⟤': return '⟥';

		case '⟥': return '⟤';

		case '⟦': return '⟧';

		case '⟧': return '⟦';

		case '⟨': return '⟩';

		case '⟩': return '⟨';

		case '⟪': return '⟫';

		case '⟫': return '⟪';
		case '⟬': return '⟭';

		case '⟭': return '⟬';

		case '⟮': return '⟯';

		case '⟯': return '⟮';

		case '❨': return '❩';
		case '❩': return '❨';

		case '❪': return '❫';
		case '❫': return '❪';

		case '❬': return '❭';
		case '❭': return '❬';

		case '❮': return '❯';
		case '❯': return '❮';

		case '❰': return '❱';
		case '❱': return '❰';

		case '❲': return '❳';
		case '❳': return '❲';

		case '❴': return '❵';
		case '❵': return '❴';

		case '⸜': return '⸝';
		case '⸝': return '⸜';

		case '⸠': return '⸡';
		case '⸡': return '⸠';

		case '⸢': return '⸣';
		case '⸣': return '⸢';

		case '⸤': return '⸥';
		case '⸥': return '⸤';

		case '⸦': return '⸧';
		case '⸧': return '⸦';

		case '⸨': return '⸩';
		case '⸩': return '⸨';

		case '⧏': return '⧐';
		case '⧐': return '⧏';

		case '⧑': return '⧒';
		case '⧒': return '⧑';

		case '⧔': return '⧕';
		case '⧕': return '⧔';

		case '⧘': return '⧙';
		case '⧙': return '⧘';

		case '⧚': return '⧛';
		case '⧛': return '⧚';

		case '⸂': return '⸃';
		case '⸃': return '⸂';

		case '⸄': return '⸅';
		case '⸅': return '⸄';

		case '⸉': return '⸊';
		case '⸊': return '⸉';

		case '⸌': return '⸍';
		case '⸍': return '⸌';

		case '﹙': return '﹚';
		case '﹚': return '﹙';

		case '﹛': return '﹜';
		case '﹜': return '﹛';

		case '﹝': return '﹞';
		case '﹞': return '﹝';

		case '﹤': return '﹥';
		case '﹥': return '﹤';

		// The membership signs map across a gap of three: '∈' to '∋', '∉' to '∌', '∊' to '∍', and
		// the next three cases map them back.
		case '∈': return '∋';

		case '∉': return '∌';

		case '∊': return '∍';

		case '∋': return '∈';

		case '∌': return '∉';

		case '∍': return '∊';

		// '∕' maps to '⧵', and '⧵' maps back a little further down, beside the '⧸'/'⧹' pair.
		case '∕': return '⧵';

		case '⟃': return '⟄';
		case '⟄': return '⟃';

		case '⟅': return '⟆';
		case '⟆': return '⟅';

		case '⟈': return '⟉';
		case '⟉': return '⟈';

		case '⨫': return '⨬';
		case '⨬': return '⨫';

		case '⨭': return '⨮';
		case '⨮': return '⨭';

		case '⨴': return '⨵';
		case '⨵': return '⨴';

		case '｛': return '｝';
		case '｝': return '｛';

		case '｟': return '｠';
		case '｠': return '｟';

		case '｢': return '｣';
		case '｣': return '｢';

		case '⧵': return '∕';
		case '⧸': return '⧹';
		case '⧹': return '⧸';
		case '⧼': return '⧽';
		case '⧽': return '⧼';

		case '༺': return '༻';
		case '༻': return '༺';
		case '༼': return '༽';
		case '༽': return '༼';

		case '≒': return '≓';
		case '≓': return '≒';

		case '≔': return '≕';
		case '≕': return '≔';

		case '⧀': return '⧁';
		case '⧁': return '⧀';

		case '⧄': return '⧅';
		case '⧅': return '⧄';

		// Plain ASCII brackets and angle signs mirror too, so '(' becomes ')' and '<' becomes '>'.
		case '(': return ')';
		case ')': return '(';

		case '>': return '<';
		case '<': return '>';

		case ']': return '[';
		case '[': return ']';

		case '}': return '{';
		case '{': return '}';

		case '᚛': return '᚜';
		case '᚜': return '᚛';

		case '‹': return '›';
		case '›': return '‹';

		case '⁅': return '⁆';
		case '⁆': return '⁅';

		case '⁽': return '⁾';
		case '⁾': return '⁽';

		case '₍': return '₎';
		case '₎': return '₍';

		case '∼': return '∽';
		case '∽': return '∼';

		case '⟕': return '⟖';
		case '⟖': return '⟕';

		case '⨼': return '⨽';
		case '⨽': return '⨼';

		case '⩤': return '⩥';
		case '⩥': return '⩤';

		// Fullwidth forms are separate code points from the ASCII ones above and need their own
		// cases.
		case '（': return '）';
		case '）': return '（';

		case '＜': return '＞';
		case '＞': return '＜';

		case '［': return '］';
		case '］': return '［';

		case '«': return '»';
		case '»': return '«';

		// Closing halves of the '⋍' and '⊘' pairs from earlier in the switch.
		case '≃': return '⋍';

		case '⦸': return '⊘';
		// Any character without a case, including letters, digits and spaces, is returned
		// unchanged.
		default: return c;
		}
	}
}
}
