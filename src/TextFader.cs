/*
 * A floating text label. init reparents it under the given transform, resets its scale and sets
 * the text. Over Config.textFaderTime it fades the text alpha from 1 to 0 while moving up 100
 * local units, and it destroys its GameObject when the move ends.
 */
using UnityEngine;
using TMPro;
public class TextFader : MonoBehaviour {
    public RectTransform rectTransform;
    public TextMeshProUGUI text;
    private float time = Config.textFaderTime;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void destroyer()
    {
        Destroy(gameObject);
    }

    public void init(Transform parentTransform, string newText)
    {
        // Assigning parent keeps the world transform, so the local scale is reset to 1 on the next
        // line.
        gameObject.transform.parent = parentTransform;
        gameObject.transform.localScale = new Vector3(1,1,1);
        text.text = newText;
        LeanTween.value(gameObject, 1f, 0, time).setOnUpdate( (float val) => {
            Color c = text.color;
            c.a = val;
            text.color = c;
        });

        // Both tweens share the same duration, so the fade is complete when this move's completion
        // destroys the object.
        LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y + 100, time).setOnComplete(destroyer);
    }
}
