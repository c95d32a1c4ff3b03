/*
 * Coordinates the group of Box components. initBoxes unblocks each box and restarts it at
 * Config.boxManager_startingItems. getValues gathers the real item values of every box.
 * checkAllBlocked and unblockBoxes let a Box release the whole group once all of them are blocked.
 * setTutorialState lays out a fixed arrangement for the tutorial.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class BoxManager : MonoBehaviour {

    public Box[] boxes;
    public GameManager gameManager;
    public SpriteProvider spriteProvider;

    private string emptyBoxValue;


    private void Awake()
    {
        emptyBoxValue = Config.spriteProvider_EMPTY_ITEM;
    }


    public void initBoxes()
    {
        foreach (Box b in boxes)
        {
            b.unblockBox();
            b.startBox(Config.boxManager_startingItems);
        }
    }

    public List<string> getValues()
    {
        // Joing all boxes values in a list
        List<string> totalBoxesValue = new List<string>();
        foreach (Box b in boxes)
        {
            totalBoxesValue.AddRange(b.getValues());
        }

        // Drops the empty sentinel and the null entries startBox leaves in unused slots.
        return totalBoxesValue.ToList().Where(item => item != emptyBoxValue && item != null).ToList();
    }


    public bool checkAllBlocked()
    {
        foreach(Box b in boxes)
        {
            if (!b.isBlocked())
            {
                return false;
            }
        }
        return true;
    }

    public void unblockBoxes()
    {
        foreach (Box b in boxes)
        {
            b.unblockBox();
        }
    }

    /// <summary>
    /// Needs at least four boxes. Box 0 starts at level 2, then its first two values entries and
    /// slots are overwritten with the tutorial items. Box 1 is filled and blocked; boxes 2 and 3
    /// are filled and left open.
    /// </summary>
    public void setTutorialState()
    {
        boxes[1].setRandomForTutorial();
        boxes[1].blockBox();
        boxes[2].setRandomForTutorial();
        boxes[2].hideBlocker();
        boxes[3].setRandomForTutorial();
        boxes[3].hideBlocker();
        boxes[0].hideBlocker();
        boxes[0].startBox(2);
        boxes[0].values[0] = Config.tutorialFirstItemIndex;
        boxes[0].values[1] = Config.tutorialSecondItemIndex;
        boxes[0].miniboxes[0].setValue(Config.tutorialFirstItemIndex, spriteProvider.getSpriteByIndex(Config.tutorialFirstItemIndex));
        boxes[0].miniboxes[0].setInitialValue(Config.tutorialFirstItemIndex);
        boxes[0].miniboxes[1].setValue(Config.tutorialSecondItemIndex, spriteProvider.getSpriteByIndex(Config.tutorialSecondItemIndex));
        boxes[0].miniboxes[1].setInitialValue(Config.tutorialSecondItemIndex);
    }

    
}
