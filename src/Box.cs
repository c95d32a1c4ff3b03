/*
 * Runs one box of MiniBox slots that the player empties by matching selected items against the
 * slot values. startBox fills the first currentLevel slots with random values, pushes them onto
 * the set manager's stack and empties the rest. onTap checks the selection against a copy of
 * values, then either sends the items into the box or restores the box and clears the selection.
 * Each matched item empties one slot. When no slot is left, the level rises, the box refills and
 * blocks, and once every box in the BoxManager is blocked they are all unblocked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Box : MonoBehaviour {
    public Button boxButton;
    public BoxManager boxManager;
    public MiniBox[] miniboxes;
    public GameObject blockingPanel;
    public string[] values;

    /// <summary>
    /// Raised after the completed box has already been restarted, so subscribers receive the new
    /// level.
    /// </summary>
    public delegate void BoxCompletedDelegator(ObscuredInt currentLevel, GameObject boxObject);
    public static event BoxCompletedDelegator boxCompletedEvent;
    public delegate void AddedToBoxDelegator(int count);
    public static event AddedToBoxDelegator addedToBoxEvent;

    /// <summary>
    /// Sentinel that marks an empty slot in both values and the MiniBoxes, read from Config in
    /// Awake.
    /// </summary>
    private string emptyBoxValue;
    /// <summary>
    /// Number of filled slots at the current level, capped at 12 by startBox.
    /// </summary>
    private ObscuredInt currentLevel = 1;

    private void Awake()
    {
        emptyBoxValue = Config.spriteProvider_EMPTY_ITEM;
        // Starts with every entry empty so values lines up, index for index, with miniboxes.
        values = new string[miniboxes.Length];
        for (int i = 0; i < miniboxes.Length; i++)
        {
            values[i] = emptyBoxValue;
        }
    }

    public List<string> getValues()
    {
        return values.ToList();
    }

    /// <summary>
    /// Each slot gets its own tutorial value, also recorded as its initial value, and values is
    /// then rebuilt from the slots.
    /// </summary>
    public void setRandomForTutorial()
    {
        foreach (MiniBox mb in miniboxes)
        {
            string randomIndex = boxManager.spriteProvider.getPureRandomIndexForTutorial();
            Sprite randomSprite = boxManager.spriteProvider.getSpriteByIndex(randomIndex);
            mb.setValue(randomIndex, randomSprite);
            mb.setInitialValue(randomIndex);
        }
        refillValuesArray();
    }

    /// <summary>
    /// Unlike startBox, this leaves each slot's initial value unchanged.
    /// </summary>
    public void setEmptyForTutorial()
    {
        int currentIndex = 0;
        foreach (MiniBox mb in miniboxes)
        {
            Sprite emptySprite = boxManager.spriteProvider.getSpriteByIndex(emptyBoxValue);
            mb.setValue(emptyBoxValue, emptySprite);
            values[currentIndex] = emptyBoxValue;
            currentIndex++;
        }
    }

    public void setRandomValues()
    {
        // The fresh array leaves entries at or past currentLevel null, not emptyBoxValue. startBox
        // shows them as empty and BoxManager.getValues drops the nulls. The loop needs
        // currentLevel to be no larger than miniboxes.Length.
        values = new string[miniboxes.Length];        
        for(int i = 0; i < currentLevel; i++)
        {
            values[i] = boxManager.spriteProvider.getRandomSpriteIndex();
            boxManager.gameManager.setManager.addToStack(values[i]);
        }
    }

    /// <summary>
    /// Example: startBox(15) plays level 12, while startBox(3) fills three slots and empties the
    /// rest.
    /// </summary>
    public void startBox(int level)
    {
        
        // Max difficulty level 12
        currentLevel = level <= 12 ? level : 12;
        setRandomValues();

        for (int i = 0; i < miniboxes.Length; i++)
        {
            // Both branches record the shown value as the slot's initial value, which restore uses
            // to refill it after a failed tap.
            if ( i < currentLevel)
            {
                miniboxes[i].setValue(values[i], getSpriteFomValue(values[i]), i);
                miniboxes[i].setInitialValue(values[i]);
            }
            else
            {
                miniboxes[i].setValue(emptyBoxValue, boxManager.spriteProvider.emptyBoxSprite, i);
                miniboxes[i].setInitialValue(emptyBoxValue);
            }
        }
    }

    /// <summary>
    /// Only the first slot holding the value is cleared, so duplicate values each need their own
    /// matching item.
    /// </summary>
    private void removeFromBox(string value)
    {
        foreach (MiniBox mb in miniboxes)
        {
            if (mb.getValue() == value)
            {
                mb.setValue(emptyBoxValue,boxManager.spriteProvider.emptyBoxSprite);
                return;
            }
        }
    }

    private void refillValuesArray()
    {
        values = new string[miniboxes.Length];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = miniboxes[i].getValue();
        }
    }

    /// <summary>
    /// Marks the matched entry as empty in the array passed in, so a second identical item cannot
    /// match the same slot. Callers pass a clone to keep values intact.
    /// </summary>
    private bool existsInBox(string value, string[] valuesClone)
    {       
        for(int i = 0; i < valuesClone.Length; i++)
        {
            if (value == valuesClone[i])
            {
                valuesClone[i] = emptyBoxValue;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Example: with values {A, A, B}, selection {A, B} returns true, while {A, A, A} returns false
    /// because the third A finds no unmatched entry.
    /// </summary>
    private bool allItemsExsitInTheBox(List<Item> selectedItems)
    {
        bool allExsit = true;
        string[] valuesClone = (string[]) values.Clone();
        foreach(Item item in selectedItems){
            if (!existsInBox(item.getValue(), valuesClone)) {
                allExsit = false;
            }
        }
        return allExsit;
    }


    private void checkIfEmpty()
    {
        
        if (isEmpty())
        {
            // Example: a level-3 box whose last slot was just emptied restarts at level 4 with
            // four filled slots, then raises the event and blocks.
            currentLevel += 1;

            startBox(currentLevel);
            boxCompletedEvent(currentLevel, this.gameObject);
            blockBox();
            // The box just blocked may have been the last open one. If so, all boxes are unblocked
            // together with a different sound.
            if (boxManager.checkAllBlocked())
            {
                boxManager.unblockBoxes();
                boxManager.gameManager.audioManager.playFourBoxesCompleted();
            }
            else
            {
                boxManager.gameManager.audioManager.playBoxCompleted();
            }
        } else
        {
            boxManager.gameManager.audioManager.playAddedToBox();
        }
    }

    // ************  BOX BLOCKER  ****************

    public void blockBox()
    {
        blockingPanel.SetActive(true);
        LeanTween.scale(blockingPanel, new Vector3(1f,1f,1f), 0.3f).setEase(LeanTweenType.easeSpring);
    }

    public void hideBlocker()
    {
        blockingPanel.SetActive(false);
    }

    public void unblockBox()
    {        
        LeanTween.scale(blockingPanel, new Vector3(0f,0f,0f), 0.3f).setOnComplete(hideBlocker);
    }

    /// <summary>
    /// Blocked means the panel is active. unblockBox keeps it active until its shrink tween ends
    /// and hideBlocker runs.
    /// </summary>
    public bool isBlocked()
    {
        return blockingPanel.activeSelf;
    }

    private bool isEmpty()
    {
        foreach (MiniBox mb in miniboxes)
        {
            if (mb.getValue() != emptyBoxValue)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// restore refills only the emptied slots and pushes their values back onto the stack. values
    /// is then rebuilt from the slots.
    /// </summary>
    public void errorAddingToBox()
    {
        boxManager.gameManager.audioManager.playError();
        restore();
        boxManager.gameManager.setManager.resetSelectedItems();
        refillValuesArray();
    }

    /// <summary>
    /// The callback runs once per item sent. Each check uses a fresh clone of values, which is
    /// rebuilt after every removal, so a slot cleared earlier in the same send cannot match again.
    /// </summary>
    public void successAddingToBox(List<Item> selectedItems)
    {       
        boxManager.gameManager.setManager.sendSelectedItemsToBox(transform, (string _impactedItemValue, bool finalOne, int totalItemsAdded) => {

            if (!existsInBox(_impactedItemValue, (string[]) values.Clone()))
            {
                // Add remaining to stack
                boxManager.gameManager.setManager.addToStack(_impactedItemValue);
            }else
            {
                // My addedToBoxEvent it's for showing tutorial
                if (finalOne) addedToBoxEvent(totalItemsAdded);
                removeFromBox(_impactedItemValue);
                checkIfEmpty();
                refillValuesArray();
            }
        });
    }

    public void onTap()
    {
        List<Item> selectedItems = boxManager.gameManager.setManager.getSelectedItems();
        if (selectedItems.Count > 0) {
            if (allItemsExsitInTheBox(selectedItems))
            {
                successAddingToBox(selectedItems);
            }
            else
            {
                errorAddingToBox();
            }  
        }
      
    }

    private void printValues()
    {
        string _print = "(" + values.Length + ") ";
        foreach(string value in values)
        {
            _print += " " + value;
        }
    }

    
    /// <summary>
    /// The empty sentinel maps to the dedicated empty sprite instead of a sprite lookup.
    /// </summary>
    private Sprite getSpriteFomValue(string value)
    {
        return value == emptyBoxValue ? boxManager.spriteProvider.emptyBoxSprite : boxManager.spriteProvider.getSpriteByIndex(value);
    }

    /// <summary>
    /// Slots that still hold a value are left as they are.
    /// </summary>
    private void restore()
    {
        foreach (MiniBox mb in miniboxes)
        {
            if (mb.getValue() == emptyBoxValue)
            {
                mb.setValue(mb.initialValue, getSpriteFomValue(mb.initialValue));
                boxManager.gameManager.setManager.addToStack(mb.getValue());
            }
        }
    }

}
