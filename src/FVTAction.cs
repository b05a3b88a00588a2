using System;

[Serializable]
public enum FVTAction
{
    None,
    /// <summary>
    /// Analytics action. The enum is serialized by position, so new values go at the end.
    /// </summary>
    CreateUIView, //происходит создание UIView что бы спросить пользователя , тут MageAppUIViewMode еще None
    CloseUIView,  //закрытие UIView ошибки Parental 
    OpenApp,  //открытие App по кнопка InAppAction
}
