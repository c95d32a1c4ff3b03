/*
 * Sets the Animator's "AnimationTrigger" on every click of the Button on the same GameObject. Both
 * components are looked up in Awake, which is also where the listener is added.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAnimation : MonoBehaviour {


    private Animator animator;
    private Button button;

    private void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(animate);
    }

    private void animate()
    {
        animator.SetTrigger("AnimationTrigger");
    }

    
}
