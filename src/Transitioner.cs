/*
 * A full-screen fade on one panel. transition activates the panel and fades its alpha to 1. At
 * full opacity it runs the caller's callback, then fades back to 0 and deactivates the panel,
 * restoring the colour saved by transitionStart. The callback is carried as LeanTween's
 * on-complete parameter. Calling transition directly skips saving the colour, so the last saved
 * startingColor is what gets restored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transitioner : MonoBehaviour {
    public GameObject transitionPanel;
    public delegate void TransitionDelegator();

    private RectTransform transitionPanelRectT;
    private Image transitionPanelImage;
    private Color startingColor;
    private float transitionTime = Config.transitionerTransitionTime;

    private void Awake()
    {
        transitionPanelImage = transitionPanel.GetComponent<Image>();
        transitionPanelRectT = transitionPanel.GetComponent<RectTransform>();
    }

    private void transitionEnded()
    {
        transitionPanelImage.color = startingColor;
        transitionPanel.SetActive(false);
    }

    /// <summary>
    /// The callback runs while the panel is fully opaque, so changes it makes stay hidden behind
    /// the panel.
    /// </summary>
    private void transitionMiddlePoint(object callback)
    {
        ((TransitionDelegator) callback)();

        LeanTween.alpha(transitionPanelRectT, 0f, transitionTime).setOnComplete(transitionEnded);
    }

    /// <summary>
    /// With no color, the panel fades in from transparent in its current color. Either way, the
    /// current color is kept and restored when the transition ends.
    /// </summary>
    public void transitionStart(TransitionDelegator callback, Color? newColor = null)
    {
        startingColor = transitionPanelImage.color;
        if (newColor == null)
        {
            Color c = transitionPanelImage.color;
            c.a = 0;
            transitionPanelImage.color = c;
        }
        else
        {
            transitionPanelImage.color = (Color) newColor;
        }
        
        transition(callback);
    }

    public void transition(TransitionDelegator callback)
    {
        transitionPanel.SetActive(true);
        // setOnCompleteParam hands the callback to transitionMiddlePoint as an object. Each half
        // takes transitionTime, so a time of 0.5 gives a one-second transition.
        LeanTween.alpha(transitionPanelRectT, 1f, transitionTime).setOnComplete(transitionMiddlePoint).setOnCompleteParam(callback);
    }
    
}
