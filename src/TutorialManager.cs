/*
 * Tracks whether the tutorial is open and switches its OK button and animation objects on or off.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject tutorialOkButton;
    public GameObject tutorialAnimationObject;
    /// <summary>
    /// Set only by init and cleared only by close; hiding the animation leaves it true.
    /// </summary>
    bool tutorialOpen;

    // Start is called before the first frame update
    void Start(){}

    // Update is called once per frame
    void Update(){}

    public bool isOpen(){
        return this.tutorialOpen;
    }

    public void showTutorialButtonAndStopAnimation(){
        this.tutorialOkButton.SetActive(true);
        this.tutorialAnimationObject.SetActive(false);
    }

    public void init(){
        this.tutorialOkButton.SetActive(true);
        this.tutorialAnimationObject.SetActive(true);
        this.tutorialOpen = true;
    }

    /// <summary>
    /// Clears only the flag and does not hide either object.
    /// </summary>
    public void close(){
         this.tutorialOpen = false;
    }



}
