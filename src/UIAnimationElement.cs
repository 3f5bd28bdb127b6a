/*
 * Plays an entrance animation for a UI element, either sliding it in from the right or shrinking
 * it from a larger scale back to rest. Awake records the rest position and scale, and OnEnable
 * puts the element in its start pose. DoAnimate tweens it back to rest, either at once when
 * animateOnEnable is set or when other code calls it.
 */
using UnityEngine;

public class UIAnimationElement : MonoBehaviour
{
    public enum AnimationType
    {
        Move,
        Scale
    }
    [Header("Anim settings")]
    public bool animateOnEnable;
    public AnimationType animationType;

    public float beginX = 1000f;
    public Vector3 beginScale = new Vector3(1.5f, 1.5f, 1.5f);

    public float animTime = 0.1f;
    public float delayTime = 0.2f;

    [HideInInspector]
    public Vector2 startAnchoredPosition;
    [HideInInspector]
    public Vector3 startScale;
    protected RectTransform m_RectTransform;
    public RectTransform RectTrans { get { return m_RectTransform; } }

    void Awake()
    {
        m_RectTransform = GetComponent<RectTransform>();
        startAnchoredPosition = m_RectTransform.anchoredPosition;
        startScale = m_RectTransform.localScale;
    }

    void OnEnable()
    {
        if (this.animationType == AnimationType.Move)
        {
            // For example, a rest position of (0, 50) with beginX 1000 starts at (1000, 50).
            m_RectTransform.anchoredPosition = startAnchoredPosition + Vector2.right * beginX;
        }

        else if (this.animationType == AnimationType.Scale)
        {
            m_RectTransform.localScale = beginScale;
        }

        if (animateOnEnable)
            this.DoAnimate();
    }

    public void DoAnimate()
    {
        if (animationType == AnimationType.Move)
        {
            DoMoveX();
        }
        else
        {
            DoScale();
        }
    }

    public void DoMoveX()
    {
        // Ignoring time scale lets the tween run while the game is paused.
        LeanTween.moveX(m_RectTransform, startAnchoredPosition.x, animTime)
            .setDelay(delayTime)
            .setIgnoreTimeScale(true)
            .setEase(LeanTweenType.easeInOutCirc);
    }

    public void DoScale()
    {
        LeanTween.scale(m_RectTransform, startScale, animTime)
            .setDelay(delayTime)
            .setIgnoreTimeScale(true)
            .setEase(LeanTweenType.easeInOutCirc);
    }
}
