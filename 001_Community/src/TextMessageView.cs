/*
 * Shows a text message by playing its position tween and its child alpha tweens forward, then
 * destroys itself when AnimationFinished is called.
 */
using UnityEngine;

public class TextMessageView : MonoBehaviour {

    public UILabel textLabel;
    private TweenPosition tweenPosition;
    private TweenAlpha[] tweenAlphaArr;

    private void Awake()
    {
        // The tweens are cached here, so calling SetTextMessage before Awake would find them null.
        tweenPosition = GetComponent<TweenPosition>();
        tweenAlphaArr = GetComponentsInChildren<TweenAlpha>();
    }

    public void SetTextMessage(string text)
    {
        textLabel.text = text;
        tweenPosition.Play(true);

        foreach (TweenAlpha itemTween in tweenAlphaArr)
        {
            itemTween.Play(true);
        }
    }

    public void AnimationFinished()
    {
        Destroy(gameObject);
    }
}
