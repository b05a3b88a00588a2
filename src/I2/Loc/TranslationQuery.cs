/*
 * A translation request record holds the term, source text and language, target language codes and
 * results, plus byte flags for auto-translation, where AutoTranslated_All sets every bit.
 */
using UnityEngine;

namespace I2.Loc
{
    public struct TranslationRequest
    {
	    public string Term;
	    public string Text;
	    public string LanguageCode;
	    public string [] TargetLanguagesCode;
	    public string [] Results;
    }

    public enum TranslationFlag : byte
    {
	    AutoTranslated_Normal = 0x1,
	    AutoTranslated_Touch = 0x2,
	    AutoTranslated_All = 0xFF
    }
}
