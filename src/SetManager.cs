/*
 * Scrolls a row of Set objects left each frame while enabled, moving a set that reaches the left
 * limit back behind the rightmost one. It also keeps two shared pools: a stack of item value
 * strings and the list of selected Items. initialize must run before play, because it fixes the
 * wrap limit and the set width from the first set. Selected items fly to a box as LeanTween
 * clones, and each arriving clone reports its value to a caller callback, along with whether it
 * was the last one and how many were sent.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class SetManager : MonoBehaviour
{
    public GameManager gameManager;
    /// <summary>
    /// Needs at least one set for initialize and at least six for setTutorialState, which writes to
    /// indexes 3 and 5.
    /// </summary>
    public Set[] sets;
    public List<string> stack;
    public SpriteProvider spriteProvider;
    /// <summary>
    /// Scroll speed in units per second; initialize restores the configured start value and speedUp
    /// raises it.
    /// </summary>
    public float increase;
    /// <summary>
    /// Left wrap limit, the negative total width of all sets: 6 sets 200 wide give -1200.
    /// </summary>
    float finalX;
    float setWidth;

    public BoxManager boxManager;
    public List<Item> selectedItems;

    RectTransform recTransform;

    public bool moveSetsEnabled;
    /// <summary>
    /// Marks an empty slot; addToStack and removeFromStack ignore it, and an empty stack hands it
    /// out.
    /// </summary>
    string emptyBoxValue = Config.spriteProvider_EMPTY_ITEM;
    float itemFlyTime = Config.setManager_itemFlyTime;

    public void Update()
    {
        if (moveSetsEnabled)
        {
            this.moveSets();
        }
    }

    public void play(){
        this.moveSetsEnabled = true;
    }

    public void stop()
    {
        this.moveSetsEnabled = false;
    }

    public void initialize()
    {
        this.increase = Config.setManager_initialIncrease;
        this.stack = new List<string>();

        int setsCount = this.sets.Length;
        recTransform = sets[0].GetComponent<RectTransform>();
        setWidth = recTransform.rect.width;
        finalX = -(setWidth * setsCount);
    }

    void printStack()
    {
        string log = "stack (" + stack.Count + ") ";
        foreach (var value in stack)
        {
            log += " "+value;
        }
    }

    void moveSets()
    {

        // Negative so the sets move left, and scaled by frame time so speed does not depend on
        // frame rate.
        float increasedValue = -(Time.deltaTime * (increase));
        Set lastAtEnd = null;
        bool atEnd = false;
        foreach (var set in sets)
        {
            //set the new value
            atEnd = set.moveLeft(increasedValue, finalX);
            // If several sets report the limit in one frame, only the last of them in array order
            // is reset in this call.
            if (atEnd) lastAtEnd = set;
        }
        // Once the set has gone past the final value reset it to the initial new value
        if (lastAtEnd)
        {
            lastAtEnd.reset(getInitialX());
            printStack();
        }
    }

    public void resetToDefault(){
        foreach (Set s in sets)
        {
            s.resetToDefault();
        }
        // Runs after the sets are restored, so the stack is cleared and the starting speed
        // restored.
        this.initialize();
    }

    public List<string> getStack(){
        return this.stack;
    }

    public void removeFromStack(string value){
        if (value != emptyBoxValue) stack.Remove(value);
    }

    public void addToStack(string value){
        if (value != emptyBoxValue) stack.Add(value);
    }

    public float getInitialX(){
        // Sentinel for no set read yet: the first set replaces it, then any larger x does, so the
        // result is the rightmost x plus one width. Sets at 0, 200 and 400 with width 200 give
        // 600.
        float x = 100000000;
        for(var i = 0; i < sets.Length; i++){
            var setX = sets[i].getX();
            if (x == 100000000){
                x = setX;
            }else if (x < setX){
                x = setX;
            }
        }
        return x + setWidth;
    }

    public string getRandomValueFromStack(){
        // An empty stack yields the empty value instead of throwing.
        if (stack.Count <= 0) return emptyBoxValue;
        // The upper bound is exclusive, so every stored value can be picked; the pick is removed,
        // so each entry is handed out once.
        int random = UnityEngine.Random.Range(0,this.stack.Count);
        string value = stack[random];
        stack.RemoveAt(random);
        return value;
    }

    public List<Item> getSelectedItems(){
        return this.selectedItems;
    }

    public void addSelectedItem(Item selectedItem){
        this.selectedItems.Add(selectedItem);
    }

    public void resetSelectedItems(){
        foreach(var item in this.selectedItems){
            item.unselect();
        }
        this.selectedItems.Clear();
    }

    public void removeSelectedItem(Item selectedItem){
        this.selectedItems.Remove(selectedItem);
    }

    public void printSelectedItems(){
        var log = "selectedValues ("+this.selectedItems.Count +" )";
        foreach(var item in this.selectedItems){
            log+= " "+item.getValue();
        }
    }

    public void sendSelectedItemsToBox(Transform boxTransform, System.Action<string, bool, int> closeBoxCB){
        var counter = 0;
        bool isLast = false;
        foreach(var item in this.selectedItems){
            counter++;
            isLast = counter == this.selectedItems.Count;
            GameObject itemClone = item.getItemClone();
            // Separately destroys the clone one second after the flight time ends.
            LeanTween.delayedCall(itemFlyTime + 1f, () => {
                Destroy(itemClone);
            });
            // Passing isLast and the count as arguments copies their current values; a lambda
            // capturing isLast directly would see only its final value, and the count survives
            // resetSelectedItems clearing the list.
            System.Action<object> onCompleteCB = closureBreak(isLast, this.selectedItems.Count, closeBoxCB);
            LeanTween.move(itemClone, boxTransform.position, itemFlyTime).setEase(LeanTweenType.easeInBack).setOnComplete(onCompleteCB).setOnCompleteParam(itemClone);
            item.reset();
        }
        this.resetSelectedItems();
    }
    /// <summary>
    /// Builds the tween completion callback: it reads the value from the arriving clone, destroys
    /// it, then reports the value, whether it was the last item and the total sent.
    /// </summary>
    System.Action<object> closureBreak(bool isLast, int totalItemsAdded, System.Action<string, bool, int> closeBoxCB){
        return (clone) => {
            var itemClone = (GameObject) clone ;
            var value = itemClone.GetComponent<Item>().getValue();
            Destroy(itemClone);
            closeBoxCB(value, isLast, totalItemsAdded);
        };
    }

    public void speedUp(){
        // Checked before adding, so the speed can end up to one ratio step above the maximum.
        if (this.increase < Config.setManager_maxIncrease){
            this.increase += Config.setManager_increaseRatio;
        }
    }

    public void setTutorialState(){
        foreach (var set in sets){
            set.setRamdomValues();
            set.item3.setValue(emptyBoxValue);
        }
        // Overrides two sets' items after every set was randomized and emptied.
        sets[3].item3.setValue(Config.tutorialFirstItemIndex);
        sets[5].item3.setValue(Config.tutorialSecondItemIndex);
    }
}
