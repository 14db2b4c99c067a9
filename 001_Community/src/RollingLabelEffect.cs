/*
 * Scrolls an announcement label to the left as a ticker, starting at startXPosition and wrapping
 * back once it passes lastXPosition. The cached labelLocalPosition, not the transform, drives the
 * motion.
 */
using UnityEngine;

public class RollingLabelEffect : MonoBehaviour 
{
    public GameObject      labelObject;
    public GameObject      containerObject;
    private Vector3         labelLocalPosition;
    public float            startXPosition = 450.0f;
    public float            lastXPosition = -1750.0f;

    public void Awake()
    {
        if(labelObject != null)
        {
            labelLocalPosition = labelObject.transform.localPosition;
            labelLocalPosition.x = startXPosition;
            labelObject.transform.localPosition = labelLocalPosition;

            // The text is read once here; Update refills it only if the label becomes empty.
            labelObject.GetComponent<UILabel>().text = NetWork.Instance.m_AnnounceText;
        }
    }

    public void Update()
    {
        if(labelObject != null)
        {
            // text가 비어 있을 때만 text를 다시 넣고 lastXPosition을 text 길이와 scale.x * 0.2f로 구한다.
            if(NetWork.Instance.m_AnnounceText != null)
            {
                if(labelObject.GetComponent<UILabel>().text == null || labelObject.GetComponent<UILabel>().text == string.Empty)
                {
                    labelObject.GetComponent<UILabel>().text = NetWork.Instance.m_AnnounceText;

                    Vector3 sizeScaleOne = labelObject.transform.localScale;
                    // For a 100-character text at scale.x 30, the end point is -(100 * 30 * 0.2) =
                    // -600.
                    lastXPosition = -(NetWork.Instance.m_AnnounceText.Length * sizeScaleOne.x * 0.2f);
                }
            }

            // The label moves 50 units per second whatever the frame rate, for example 1 unit in a
            // 0.02 s frame.
            float xPosition = labelLocalPosition.x - ( Time.deltaTime * 50f );
            SetLabelLocalXPosition( xPosition );
            
            if(labelLocalPosition.x <= lastXPosition)
            {
                // This only changes the cache; the transform jumps back on the next frame's move.
                labelLocalPosition.x = startXPosition;
            }
        }
    }

    private void SetLabelLocalXPosition(float xPosition)
    {
        labelLocalPosition.x = xPosition;
        labelObject.transform.localPosition = labelLocalPosition;
    }
}
