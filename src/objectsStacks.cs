/*
 * Pools game objects by STACKTYPE. Start loads one prefab per type and pre-instantiates inactive
 * copies. PopStack reactivates a copy and parks it at y 1000, instantiating a new one and counting
 * the expansion when the stack is empty. PushStack detaches an object and deactivates it. The enum
 * values and the filesName, stacksNum and info arrays are parallel by index, so a new type needs
 * an entry in each.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectsStacks : MonoBehaviour
{
    public enum STACKTYPE
    {
        insect = 0,
        insects=1,
        net = 2,
        coin = 3,
        explosion=4,
        weaponBase=5,
        raisingNums=6,
        newInsect=7,
	    raisingNum=8,
	    sparkleStars=9,
        paopao=10,
    }
    
	private int stackNum;
	private int[] stackExpandTimes;
    private Object[]  allPrefabs;
    private Stack<GameObject>[] allStacks;
    
    
    void Start()
    {
        string[] filesName = {"insect", "insects", "net", "coin", "explosion", "weaponBase", "raisingNums", "newInsect", "raisingNum", "sparkleStars", "paopao"};
        // These are the initial pool sizes; insect starts at 0, so every insect pop instantiates
        // and counts as an expansion.
        int[] stacksNum = {0, 16, 8, 32, 16, 32, 16, 48, 32, 8, 8};

        stackNum = filesName.Length;
        allStacks = new Stack<GameObject>[stackNum];
        allPrefabs = new Object[stackNum];
		stackExpandTimes = new int[stackNum];
		stackExpandTimes.Initialize();
		
        for (int i = 0; i < stackNum; i++)
        {
            allPrefabs[i] = Resources.Load("Prefabs/" + filesName[i]);
            allStacks[i] = new Stack<GameObject>(stacksNum[i]);
            InitOneStack(allStacks[i], allPrefabs[i], stacksNum[i]);
        }
    }

    void InitOneStack(Stack<GameObject> stack, Object prefab, int Num)
    {
        for (int i = 0; i < Num; i++)
            stack.Push((GameObject)Instantiate(prefab));

        foreach (GameObject one in stack)
        {
            one.SetActiveRecursively(false);
        }
    }

    public void PushStack(STACKTYPE stackName, GameObject one)
    {
        if (one == null) return;
        // Clearing the parent stops the pooled object from following its former parent's
        // transform.
        if (one.transform.parent) 
            one.transform.parent = null;
        
	    int nIndex = (int)stackName;
        allStacks[nIndex].Push(one);   
        one.SetActiveRecursively(false);
    }

    public GameObject PopStack(STACKTYPE stackName)
    {
        int nIndex = (int)stackName;
        GameObject one;

	    if (allStacks[nIndex].Count > 0)
        {
	 	    one = allStacks[nIndex].Pop();
	    }	
        else
        { one = (GameObject)(Instantiate(allPrefabs[nIndex]));
		  // This counts extra instantiations per type; GetStackExpandTimes reports the counts.
		  stackExpandTimes[nIndex]++;
        } 
		
		if(one == null) return null;

        one.SetActiveRecursively(true);
        // Callers must set the real position, because objects come out parked far above the scene.
        one.transform.position = new Vector3(0, 1000, 0);
        return one;
    }
	
	public string GetStackExpandTimes()
	{
	    // Each code is followed by its count; for example, two extra newInsect pops yield ",ni2"
	    // in the result.
	    string[] info = {",i", ",is", ",n", ",c", ",e", ",w", ",rs", ",ni", ",r", ",s", ",p"};
		string result = string.Empty;
		for(int i = 0; i < allStacks.Length; i++)
		{
		    result += info[i];
		    result += stackExpandTimes[i].ToString();
		}
		return result;
	}

    public void ReleaseAll()
    {
        foreach (Stack<GameObject> one in allStacks)
        {
            foreach (GameObject item in one)
            {
                // Only objects currently in the stacks are destroyed; popped objects that were
                // never pushed back are left alone.
                Destroy(item);    // with current scene
            }

            one.Clear();
        }
    }
}
