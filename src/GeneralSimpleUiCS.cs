using UnityEngine;
using UnityEngine.UI;

public class GeneralSimpleUiCS : MonoBehaviour
{
    public RectTransform button;

    void Start()
    {
        Debug.Log("For better examples see the 4.6_Examples folder!");

        // Make sure you've assigned the button in inspector, or shame on you.
        if (button == null)
        {
            Debug.LogError("Button not assigned! Create a new button via Hierarchy->Create->UI->Button. Then assign it to the button variable");
            // Returning here keeps every tween below from dereferencing an unassigned button.
            return;
        }

        // Move the anchored position of the inputted RectTransform to (200, 100) over 1 second
        LeanTween.value(button.gameObject, button.anchoredPosition, new Vector2(200, 100), 1f).setOnUpdate( (Vector2 val)=>{
            button.anchoredPosition = val;
        });

        // Fade volume from 1 to 0.5 over 1 second
        LeanTween.value(gameObject, 1, 0.5f, 1f).setOnUpdate( (float volume)=>
        {
            Debug.Log("volume:"+volume);
        });
        
        // Wiggle along the up vector (y-axis) of the transform
        LeanTween.value(gameObject, gameObject.transform.position, gameObject.transform.position + new Vector3(0f, 1f, 0f), 1f).setOnUpdate( (Vector3 val)=>{
        gameObject.transform.position = val;    
        });

        // Make a growimg flash to the following colors
        LeanTween.value(gameObject, Color.red, Color.green, 1f).setOnUpdate( (Color val)=>{
            // The Image is looked up again on every update, so the button needs an Image
            // component.
            Image spriteRenderer = (Image)button.gameObject.GetComponent(typeof(Image));
            spriteRenderer.color = val;
        });

        // Move to x200,y-100 over 1 second
        LeanTween.move(button, new Vector3(200,-100,0), 1f).setDelay(1f);

        // Rotate around the z axis for 1 second
        LeanTween.rotateAround(button, Vector3.forward, 90, 1.0f).setDelay(2f);
        // Scale to double size over 1 second
        LeanTween.scale(button, button.localScale * 2.0f, 1.0f).setDelay(3f);

        // Rotate back over 1 second with a bounce at the end
        LeanTween.rotateAround(button, Vector3.forward, -90, 1.0f).setDelay(4f).setEase(LeanTweenType.easeOutBounce);
    }
}
