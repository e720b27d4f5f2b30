using System.Collections;
using System.IO;
using UnityEngine;

namespace NBidi
{
  public abstract class UnicodeCharacterDataResolver
  {
    /// <summary>
    /// One entry per code unit from 0 up to 0xFFFE; the array's length decides how many bytes the
    /// loader reads for it.
    /// </summary>
    private static BidiCharacterType[]        bidiCharType;

    private static Hashtable categories;
    private static Hashtable decomType;
    private static Hashtable canonClass;
    private static Hashtable decomMapping;
    private static Hashtable composeMapping;

    /// <summary>
    /// Runs once, before the first access to any static member, so every lookup below sees the
    /// tables already loaded.
    /// </summary>
    static UnicodeCharacterDataResolver ()
    {
      bidiCharType = new BidiCharacterType [0xFFFF];

      categories    = new Hashtable();
      decomType     = new Hashtable();
      canonClass    = new Hashtable();
      decomMapping  = new Hashtable();
      composeMapping= new Hashtable();

      MagicTableGenerator.LoadMagicTables("bidi", bidiCharType, categories, decomType, canonClass, decomMapping, composeMapping);
    }

    protected UnicodeCharacterDataResolver()
    {
    }

    public static BidiCharacterType GetBidiCharacterType(char c)
    {
      return bidiCharType[c];
    }

    public static UnicodeGeneralCategory GetUnicodeGeneralCategory(char c)
    {
      if (categories.ContainsKey(c))
      {
        return (UnicodeGeneralCategory)categories[c];
      }
      return UnicodeGeneralCategory.Cn;
    }

    public static UnicodeCanonicalClass GetUnicodeCanonicalClass(char c)
    {
      if (canonClass.ContainsKey(c))
      {
        return (UnicodeCanonicalClass)canonClass[c];
      }
      return UnicodeCanonicalClass.NR;
    }

    public static UnicodeDecompositionType GetUnicodeDecompositionType(char c)
    {
      if (decomType.ContainsKey(c))
      {
        return (UnicodeDecompositionType)decomType[c];
      }
      return UnicodeDecompositionType.None;
    }

    public static string GetUnicodeDecompositionMapping(char c)
    {
      if (decomMapping.ContainsKey(c))
      {
        return (string)decomMapping[c];
      }
      return null;
    }

    public static char Compose(string sequence)
    {
      if (composeMapping.ContainsKey(sequence))
      {
        return (char)composeMapping[sequence];
      }
      return '\uFFFF';
    }

		public class MagicTableGenerator
		{
			public MagicTableGenerator()
			{
			}

			private static void ReadHashTableCharString(Hashtable table, BinaryReader reader)
			{
				int size = reader.ReadInt32();
				table.Clear();
				for (int i = 0; i < size; i ++)
				{
					// Cast to char before storing because Hashtable compares boxed values by type,
					// and a boxed int key would never match the char passed to the lookup methods.
					char key = (char) reader.ReadInt32();
					string value = reader.ReadString();
					// Indexer assignment rather than Add, so a repeated key in the data overwrites
					// the earlier value instead of throwing.
					table[key] = value;
				}
			}

			private static void ReadHashTableCharCategory(Hashtable table, BinaryReader reader)
			{
				int size = reader.ReadInt32();
				table.Clear();
				for (int i = 0; i < size; i ++) 
				{
					char key = (char) reader.ReadInt32();
					UnicodeGeneralCategory value = (UnicodeGeneralCategory) reader.ReadByte();
					table[key] = value;
				}
			}

			private static void ReadHashTableCharCanon(Hashtable table, BinaryReader reader)
			{
				int size = reader.ReadInt32();
				table.Clear();
				for (int i = 0; i < size; i ++) 
				{
					char key = (char) reader.ReadInt32();
					UnicodeCanonicalClass value = (UnicodeCanonicalClass) reader.ReadByte();
					table[key] = value;
				}
			}

			private static void ReadHashTableCharDecomp(Hashtable table, BinaryReader reader)
			{
				int size = reader.ReadInt32();
				table.Clear();
				for (int i = 0; i < size; i ++) 
				{
					char key = (char) reader.ReadInt32();
					UnicodeDecompositionType value = (UnicodeDecompositionType) reader.ReadByte();
					table[key] = value;
				}
			}

			private static void ReadHashTableStringChar(Hashtable table, BinaryReader reader)
			{
				int size = reader.ReadInt32();
				table.Clear();
				for (int i = 0; i < size; i ++) 
				{
					string key = reader.ReadString();
					char value = (char) reader.ReadInt32();
					table[key] = value;
				}
			}

			public static void LoadMagicTables(string assetName, BidiCharacterType[] bidCharType, Hashtable categories, Hashtable decomType, Hashtable canonClass, Hashtable decomMapping, Hashtable composeMapping)
			{
				TextAsset magicTable = Resources.Load<TextAsset>(assetName);

				using (BinaryReader rd = new BinaryReader(new MemoryStream(magicTable.bytes)))
				{
					// Skips a leading 32-bit value; the bidi bytes start right after it.
					rd.ReadInt32();
					for (int i = 0; i < bidCharType.Length; i ++) 
					{
						// Each byte is one bidi type, so the asset must hold exactly as many bytes
						// here as the array has entries, or every table after it is read from the
						// wrong offset.
						bidCharType[i] = (BidiCharacterType) rd.ReadByte();
					}

					// Reads various hash tables.
					ReadHashTableCharCategory(categories, rd);
					ReadHashTableCharDecomp(decomType, rd);
					ReadHashTableCharCanon(canonClass, rd);

					// These follow the same fixed order as the tables above, each starting where
					// the last ended; strings use BinaryReader's length-prefixed format.
					ReadHashTableCharString(decomMapping, rd);
					ReadHashTableStringChar(composeMapping, rd);
				}
			}
		}

  }
}
