/*
 * Declares a button view that is also an IInitializer. Implementers supply Initialize,
 * CheckInitialize and Initialized alongside click, clear and reset, sprite setters for the normal,
 * hover, pressed and disabled states, and message routing to a target object.
 */
using UnityEngine;

public interface IButtonActionView : IInitializer
{
    void ClickAction();
    void Clear();
    void Reset();

    void SetNormalUIImageButton(string spriteName);
    void SetHoverUIImageButton(string spriteName);
    void SetPressedUIImageButton(string spriteName);
    void SetDisableUIImageButton(string spriteName);
    void SetActionForUIButtonMessage(string functionName, UIButtonMessage.Trigger trigger, GameObject target);

    UserActionConstraints.BUTTON_ACTION ButtonActionType { get; set; }
    UIImageButton UIImageButton { get; set; }
    GameObject GameObject { get; }
    string Name { get; }
    string UIImageButtonSpriteDefaultName { get; }
}
