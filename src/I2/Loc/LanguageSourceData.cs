using System;
using UnityEngine;

namespace I2.Loc
{
	#region Enumerations

	/// <summary>
	/// Asset kinds a localization term can hold.
	/// </summary>
	public enum eTermType
	{
		Text,
		Font,
		Texture,
		AudioClip,
		GameObject,
		Sprite,
		Material,
		TextMeshPFont,
		SVGAsset,
		Object,
	}
	
	/// <summary>
	/// Any = 0 matches regardless of count.
	/// </summary>
	public enum eTransTag_Plural
	{
		Any=0,
		Zero,
		One,
		Many
	}
	
	/// <summary>
	/// Any = 0 matches regardless of input device.
	/// </summary>
	public enum eTransTag_Input
	{
		Any=0,
		PC,
		Touch
	}
	
	public enum eLanguageDataFlags
    {
		/// <summary>
		/// Bit flag. Test it with &amp;.
		/// </summary>
		DISABLED = 0x1
    }
	
	public enum eSpreadsheetUpdateMode
	{
		None,
		Replace,  // This will delete all the terms, add the new ones and replace the existing ones
		Merge,    // This will add the new languages and update the terms that already exist (won't delete any)
		AddNewTerms,	// This will only add new terms, but will not modify the existing terms
	}
	#endregion	
}
