/*
 * Hands out sprite keys of the form "group-item", such as "3-7", that index into sixteen sprite
 * lists, and turns such keys back into sprites. Awake gathers the lists into groups and calls
 * reset, which shuffles both the group order and each group's contents, so a key can map to a
 * different sprite after each reset. New keys prefer a group not yet found among the box manager's
 * values. Once all groups are found, the group is picked at random from a range that widens with
 * the level, and the item index comes from a range that widens with itemLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SpriteProvider : MonoBehaviour
{
    public GameManager gameManager;

    public List<Sprite> group2;
    public List<Sprite> group3;
    public List<Sprite> group4;
    public List<Sprite> group5;
    public List<Sprite> group6;
    public List<Sprite> group7;
    public List<Sprite> group8;
    public List<Sprite> group9;
    public List<Sprite> group10;
    public List<Sprite> group11;
    public List<Sprite> group12;
    public List<Sprite> group13;
    public List<Sprite> group14;
    public List<Sprite> group15;
    public List<Sprite> group16;
    public List<Sprite> group17;
    public List<List<Sprite>> groups;

    int currentLevel;
    int groupStackBaseTopIndex = Config.spriteProvider_GroupStackBaseTopIndex;
    int groupBaseTopIndex = Config.spriteProvider_GroupBaseTopIndex;
    int levelIncrease = Config.spriteProvider_RangeIncrease;

    public string defaultSpriteIndex = Config.spriteProvider_EMPTY_ITEM;
    public Sprite emptyItemSprite;
    public Sprite emptyBoxSprite;
    /// <summary>
    /// Grows by one on each setLevel call made once the group range already covers every group,
    /// widening item choices after the group choices run out.
    /// </summary>
    private int itemLevel;

    void Awake()
    {
        this.groups = new List<List<Sprite>>(){
          this.group2,
          this.group3,
          this.group4,
          this.group5,
          this.group6,
          this.group7,
          this.group8,
          this.group9,
          this.group10,
          this.group11,
          this.group12,
          this.group13,
          this.group14,
          this.group15,
          this.group16,
          this.group17
        };
        this.reset();
    }

    /// <summary>
    /// Fisher-Yates shuffle in place: each step swaps position n with a random position from 0 to n
    /// inclusive, which the exclusive bound n + 1 gives.
    /// </summary>
    public static void shuffleGroups(List<List<Sprite>> list){
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = UnityEngine.Random.Range(0,n + 1);
            List<Sprite> value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    /// <summary>
    /// Same shuffle for one group's sprites.
    /// </summary>
    public static void shuffleGroup(List<Sprite> list){
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = UnityEngine.Random.Range(0,n + 1);
            Sprite value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public void reset()
    {
        // Zeroed before setLevel(0), which can raise it to one at once if the base group range
        // already covers every group.
        this.itemLevel = 0;
        this.setLevel(0);
        SpriteProvider.shuffleGroups(this.groups);
        foreach(var g in this.groups){
            SpriteProvider.shuffleGroup(g);
        };
    }

    public void setLevel(int _level)
    {
        this.currentLevel = _level;
        // Example: a base of 10, an increase of 2 and 16 groups reach 16 at level 3, so that call
        // and every later one add one to itemLevel.
        if (this.groupStackBaseTopIndex + (this.currentLevel * this.levelIncrease) >= this.groups.Count){
            this.itemLevel ++;
        }
    }

    /// <summary>
    /// Collects the distinct groups of the keys currently held by the boxes.
    /// </summary>
    public List<int> getUsedGroupIndexes(){
        List<int> usedGroupsIndexes = new List<int>();
        List<string> boxValues = this.gameManager.boxManager.getValues();
        foreach(var value in boxValues)
        {
          int groupIndex = this.getGroupIndexFromFinalIndex(value);
          usedGroupsIndexes.Add(groupIndex);
        }
        return usedGroupsIndexes.Distinct().ToList();
    }

    public int getfirstNonUsedGroupIndex(List<int> usedGroupsIndexes)
    {
        for (int groupIndex = 0; groupIndex < this.groups.Count; groupIndex++){
            // Returns the lowest unused index; since reset shuffles the group order, that index
            // holds a different sprite list after each reset.
            if (!usedGroupsIndexes.Contains(groupIndex)) return groupIndex;
        }
        // here all group indexes are in use, take a random one up to the highest index allowed by the level
        return this.getRandomIndexWithMinTop(this.groups.Count, this.groupStackBaseTopIndex, currentLevel, levelIncrease);
    }

    public bool allGroupsUsed(){
        var usedGroupIndexes = this.getUsedGroupIndexes();
        return usedGroupIndexes.Count == this.groups.Count;
    }

    public int getRandomGroupIndex()
    {
        var usedGroupIndexes = this.getUsedGroupIndexes();

        //all the groups are used, return any one
        if (this.allGroupsUsed()) return getRandomIndexWithMinTop(this.groups.Count, this.groupStackBaseTopIndex, currentLevel, levelIncrease);

        return this.getfirstNonUsedGroupIndex(usedGroupIndexes);
    }

    /// <summary>
    /// Picks any group and item uniformly, ignoring the level limits.
    /// </summary>
    public string getPureRandomIndexForTutorial(){
        int groupIndex = Random.Range(0, this.groups.Count);
        int itemId = Random.Range(0, this.groups[groupIndex].Count);
        return groupIndex.ToString() + "-"+ itemId.ToString();
    }

    public string getRandomSpriteIndex()
    {
        int groupIndex = this.getRandomGroupIndex();
        List<Sprite> group = this.groups[groupIndex];
        int itemId = this.getRandomIndexWithMinTop(group.Count, this.groupBaseTopIndex, this.itemLevel, this.levelIncrease);
        return groupIndex.ToString() + "-"+ itemId.ToString();
    }

    public int getRandomIndexWithMinTop(int lenght, int minTop, int level, int levelIncrease)
    {
        // Example: minTop 3, level 2 and increase 2 give top 7; a list of 5 clamps it to 5, so the
        // result is 0 to 4. With top 0, Unity returns 0.
        int top = minTop + (level * levelIncrease);
        int toTop = Mathf.Clamp(top, 0, lenght);
        return UnityEngine.Random.Range(0, toTop);
    }

    public Sprite getSpriteByIndex(string i)
    {
        // The empty key is handled before the dash parsing below.
        if (i == this.defaultSpriteIndex) return this.emptyItemSprite;
        int groupIndex = this.getGroupIndexFromFinalIndex(i);
        int itemIndex = this.getItemIndexFromFinalIndex(i);
        return this.groups[groupIndex][itemIndex];
    }

    /// <summary>
    /// Reads the digits before the first dash: "3-7" gives 3.
    /// </summary>
    int getGroupIndexFromFinalIndex(string key)
    {
      return int.Parse(key.Substring(0, key.IndexOf('-')));
    }

    int getItemIndexFromFinalIndex(string key)
    {
      // Reads everything after the first dash: "3-7" gives 7.
      return int.Parse(key.Substring(key.IndexOf('-')+1));
    }
}
