/*
 * A button that reacts on pointer down instead of on click. A left-button press on an
 * interactable, active component sets the Animator's "Pressed" trigger. After a 0.1 second delay
 * it raises the serialized onClick UnityEvent. The Animator is looked up in Start, so Press needs
 * Start to have run first.
 */
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Animations;
using UnityEngine;
using UnityEngine.Sprites;

public class AnimatedButton : UIBehaviour, IPointerDownHandler
{
    [Serializable]
    public class ButtonClickedEvent : UnityEvent {}
    private Animator m_animator;
    public bool interactable = true;

    // Event delegates triggered on click.
    [SerializeField]
    private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

    protected override void Start()
    {
        base.Start();
        m_animator = gameObject.GetComponent<Animator>();   
    }

    public ButtonClickedEvent onClick
    {
        get { return m_OnClick; }
        set { m_OnClick = value; }
    }

    

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        if (!interactable)
            return;

        Press();
    }

    private void Press()
    {
        if (!IsActive())
            return;
        // Invoke below finds InvokeOnClickAction by its string name, so renaming that method stops
        // onClick from firing without any compile error.
        m_animator.SetTrigger("Pressed");

        //Input delay to syncronyze action callback
        Invoke("InvokeOnClickAction", 0.1f);
    }

    private void InvokeOnClickAction()
    {
        m_OnClick.Invoke();
    }
}
