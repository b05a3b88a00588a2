using System;

namespace MTK
{
    /// <summary>
    /// Arguments of the language-changed event; it carries no data, the new language is read from
    /// AppState.
    /// </summary>
    public class LanguageChangedEventArgs : EventArgs
    {
    }
}
