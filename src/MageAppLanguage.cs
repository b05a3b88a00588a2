/*
 * Declares the handler signature for language-change notifications, receiving a
 * LanguageChangedEventArgs.
 */
using MTK;
using I2.Loc;

public delegate void LanguageChangedEventHandler(LanguageChangedEventArgs args);
