/*
 * Spawns insects and applies group actions to them. Each spawn pops a pooled object from
 * Main.main.objectsStacks and passes its parameters to that object's SingleInsect or Insects init
 * method; group actions find objects by the tags "Insect", "Insects", "Circle" and "LineLazer". A
 * freeze pauses matching insects and schedules FreeInsects for 20 seconds later. Delayed clone
 * spawns keep their arguments in cloneInsectData and replay them through InvokeSpawnCloneInsect,
 * and AccelerateClearAll cancels a pending one. Invoke and CancelInvoke name methods by string, so
 * renaming those methods quietly breaks the schedules.
 */
using UnityEngine;
using System.Collections;

public class InsectsManager : MonoBehaviour
{
    /// <summary>
    /// Holds the eight arguments of a delayed clone spawn in a fixed order. A new delayed request
    /// clears it, so every invoke still pending reads the latest arguments.
    /// </summary>
    private ArrayList cloneInsectData;

    void Start()
    {
        // A capacity of 8 matches the eight values that SpawnCloneInsect stores.
        cloneInsectData = new ArrayList(8);
    }

    public void InvokeDestroyLines()
    {
        // The delay is 0 seconds when no LineLazer-tagged object exists and 1 second otherwise.
        Invoke("DestroyLines", ((GameObject.FindGameObjectsWithTag("LineLazer").Length == 0) ? 0 : 1));
    }

    void DestroyLines()
    {
        LineHalo.DestroyAll();
    }

    public void AccelerateClearAll()
    {
        LineHalo.DestroyAll();
        // This stops a pending delayed clone spawn, including the 4-second retry loop in
        // InvokeSpawnCloneInsect.
        CancelInvoke("InvokeSpawnCloneInsect");
        foreach (GameObject one in GameObject.FindGameObjectsWithTag("Insect"))
        {
            SingleInsect script = one.GetComponent<SingleInsect>();
            script.AccelerateTemp();
        }
        foreach (GameObject one in GameObject.FindGameObjectsWithTag("Insects"))
        {
            Insects script = one.GetComponent<Insects>();
            script.AccelerateTemp();
        }
    }

    // --------------------------------------------
    // bSmall: <= 15; else if(bSmall==false) >= 30
    public void FreezeInsects(bool bSmall)
    {
        foreach (GameObject one in GameObject.FindGameObjectsWithTag("Insect"))
        {
            InsectBase script = one.GetComponent<InsectBase>();
            // The award is looked up before the filter below, so type and profession must be valid
            // indices into INSECTS_AWARDS for every Insect-tagged object, even the ones that are
            // skipped.
            int award = GameInfo.INSECTS_AWARDS[script.type, script.profession];
            if (script.type != 8 && script.bAttacked == false && 
                script.bPause == false && script.memberType == InsectBase.MEMBER_TYPE.NewSingle)
            {
                // An award of 15 is frozen by the small call and 30 by the large call; an award of
                // 20 is frozen by neither.
                if ((bSmall && award <= 15) || (bSmall == false && award >= 30))
                {
                    script.bPause = true;
                    // The circle marks the frozen insect; FreeInsects later finds it by the Circle
                    // tag and sends it Die.
                    Circle.CreateNew(script);
                }
            }
        }

        // Every call restarts the 20 s, so an earlier freeze's FreeInsects cannot end a later one.
        CancelInvoke("FreeInsects");
        Invoke("FreeInsects", 20); // 20s later: stop to immortal
    }

    public void FreeInsects()
    {
        // Die goes to every Circle, whichever freeze created it.
        foreach (GameObject one in GameObject.FindGameObjectsWithTag("Circle"))
        {
            one.SendMessage("Die");
        }

        foreach (GameObject one in GameObject.FindGameObjectsWithTag("Insect"))
        {
            // Insects flagged bLined keep bPause set. Every Insect-tagged object must carry a
            // SingleInsect component here.
            if (one.GetComponent<SingleInsect>().bLined == false)
            {
                one.GetComponent<SingleInsect>().bPause = false;
            }
        }
    }

    // clear all insects in queue  -------------------------
    public void AccelerateClearQueue()
    {
        foreach (GameObject insectObject in GameObject.FindGameObjectsWithTag("Insect"))
        {
            SingleInsect script = insectObject.GetComponent<SingleInsect>();
            script.AccelerateMember();
        }
    }

    // spawn ----------------------------------------------
    public Insects SpawnQueueLocus(int nType, int nProfession, int nLocus, float fSpeed, int nQueue, 
	                               int nRound, int nScale, bool bAcc)
    {
        // PopStack instantiates a new object when the pool is empty, so the null check only
        // catches a failed instantiate.
        GameObject one = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.insects);
        if(one == null) return null;
        Insects clone = one.GetComponent<Insects>();
        clone.InitQueueLocus(nType, nProfession, nLocus, fSpeed, nQueue, nRound, nScale, bAcc);
		return clone;
    }
	
	
	// spawn ----------------------------------------------
    public Insects SpawnSequentialLocus(int nType, int nProfession, int nLocus, float fSpeed, int nNum, 
	                               int nRound, int nScale, bool isSeq)
    {
        GameObject one = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.insects);
        if (one == null) return null;
        Insects clone = one.GetComponent<Insects>();
        clone.InitSequentialLocus(nType, nProfession, nLocus, fSpeed, nNum, nRound, nScale, isSeq);
        return clone;
    }
	
    public void InitQueue(int nType, int nProfession, int nLocusNO, int nAmount, int nFrame0, int nFrame1,
                          int nScale, int nTime)
    {
        for (int nQueueNO = 0; nQueueNO < nAmount; nQueueNO++)
        {
            // One SingleInsect is made per queue slot, with nQueueNO running from 0 to nAmount-1
            // and nAmount passed along. For example, nAmount 3 gives slots 0, 1 and 2.
            GameObject one = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.newInsect);
            SingleInsect script = one.GetComponent<SingleInsect>();
            script.initQueue(nType, nProfession, nLocusNO, nQueueNO, nFrame0, nFrame1, nScale, nAmount, nTime);
        }
    }

    // simple movement ------------------------------------
    public void InitInsect(int nType, int nProfession, int nScale, float nSpeed, bool oneLife)
    {
        GameObject one = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.newInsect);
        SingleInsect script = one.GetComponent<SingleInsect>();
        script.initInsect(nType, nProfession, nScale, nSpeed, oneLife);
    }

    // special fast moving / interrupt is not allowed 
    public void InitSpecialInsect(int nType, int nProfession, int nScale, float nSpeed)
    {
        GameObject one = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.newInsect);
        SingleInsect script = one.GetComponent<SingleInsect>();
        script.initSpecialInsect(nType, nProfession, nScale, nSpeed);
    }

    // climb spider as tree
    public void InitClimbeInsect(int nType, int nProfession, int nLocusNO, int nScale, bool oneLife)
    {
        GameObject one = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.newInsect);
        SingleInsect script = one.GetComponent<SingleInsect>();
        script.InitClimbeInsect(nType, nProfession, nLocusNO, nScale, oneLife);
    }

    public void SpawnCloneInsect(InsectBase.MEMBER_TYPE memberType, bool bOneLife, int delay, 
                                 int type, int profession, int locusNO, float nSpeed, int roundMax, int nScale)
    {
// A delay of 0 spawns at once and leaves cloneInsectData untouched.
if(delay == 0){ SpawnCloneInsect2(memberType, bOneLife, type, profession, locusNO, nSpeed, roundMax, nScale); return;}
cloneInsectData.Clear();
cloneInsectData.Add(memberType);
cloneInsectData.Add(bOneLife);
cloneInsectData.Add(type);
cloneInsectData.Add(profession);
cloneInsectData.Add(locusNO);
cloneInsectData.Add(nSpeed);
cloneInsectData.Add(roundMax);
cloneInsectData.Add(nScale);

Invoke("InvokeSpawnCloneInsect", delay);
    }

    private void InvokeSpawnCloneInsect()
    {
    	// Outside the Fight state the spawn is retried every 4 seconds, and the stored arguments
    	// stay as they are.
    	if(Main.main.gameState != Main.STATE.Fight)
	    {
	        Invoke("InvokeSpawnCloneInsect", 4);
	        return;
	    }
	    
	    int index = 0;
	    // Reads must follow the Add order exactly, and each cast must match the boxed type.
	    // Unboxing the float speed as int, for instance, throws InvalidCastException.
	    InsectBase.MEMBER_TYPE memberType = (InsectBase.MEMBER_TYPE)cloneInsectData[index++];
        bool bOneLife = (bool)cloneInsectData[index++];
        int type = (int)cloneInsectData[index++];
        int profession = (int)cloneInsectData[index++];
        int locusNO = (int)cloneInsectData[index++];
        float nSpeed = (float)cloneInsectData[index++];
        int roundMax = (int)cloneInsectData[index++];
        int nScale = (int)cloneInsectData[index++];
     	
        SpawnCloneInsect2(memberType, bOneLife, type, profession, locusNO, nSpeed, roundMax, nScale);
    }
    
    private void SpawnCloneInsect2(InsectBase.MEMBER_TYPE memberType, bool bOneLife, 
                                 int type, int profession, int locusNO, float moveSpeed, int roundMax, int nScale)
    {
    	// Only non-one-life requests spawn anything, and only the NewSingle and Climb member types
    	// are handled; any other type does nothing.
    	if(bOneLife == false)
        {
            if (memberType == InsectBase.MEMBER_TYPE.NewSingle)
            {
                InitInsect(type, profession, nScale, moveSpeed, false);
            }
            else if (memberType == InsectBase.MEMBER_TYPE.Climb)
            {
                InitClimbeInsect(type, profession, locusNO, nScale, false);
            }
        }
    }
}
