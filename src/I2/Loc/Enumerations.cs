/*
 * Localization enums for spreadsheet update modes, term asset kinds and auto-translation flags.
 */
using UnityEngine;

namespace I2.Loc
{
	public enum eSpreadsheetUpdateMode { None, Replace, Merge, AddNewTerms }
		
	public enum eTermType { Text, Font, Texture, AudioClip, GameObject, Sprite, Object }

	/// <summary>
	/// These are bit flags; AutoTranslated_All is 0xFF, so it covers both other flags.
	/// </summary>
	public enum TranslationFlag { AutoTranslated_Normal = 0x01, AutoTranslated_Touch = 0x02, AutoTranslated_All = 0xFF } 
}
