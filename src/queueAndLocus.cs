/*
 * Loads 66 locus prefabs and 13 queue prefabs and copies the world positions of each prefab's
 * children into jagged Vector3 arrays. locuses[i][j] is point j of path i. Vector3 is copied by
 * value, so the prefabs can be released and unloaded afterwards.
 */
using UnityEngine;

public class QueueAndLocus
{
	public Vector3[][] locuses;
	public Vector3[][] queuees;

    public QueueAndLocus()
    {
        //------------------------------------------------------
	    int LOCUS_NUM = 66; 
	    int QUEUE_NUM = 13;
	    
	    Object[] locusObjects = new Object[LOCUS_NUM];
	    Object[] queueObjects = new Object[QUEUE_NUM];
	    
	    for(int i = 0; i < LOCUS_NUM; i++)
	    {
	    	// Names are zero-padded to two digits: i = 7 loads "locus07" and i = 12 loads
	    	// "locus12".
	    	if(i < 10)
	    	  locusObjects[i] = Resources.Load("Prefabs/Locuses/locus0" + i);
	    	else
	    	  locusObjects[i] = Resources.Load("Prefabs/Locuses/locus" + i);
	    }
	    
	    for(int i = 0; i < QUEUE_NUM; i++)
	    {
	    	if(i < 10)
	    	   queueObjects[i] = Resources.Load("Prefabs/Queues/0" + i);
	    	else
	    	   queueObjects[i] = Resources.Load("Prefabs/Queues/" + i);
	    }
	    
    	GetVectors (locusObjects, ref locuses);
    	GetVectors (queueObjects, ref queuees);
    	
    	queueObjects = null;
    	locusObjects = null;
    	
    	Resources.UnloadUnusedAssets();
   }
    
   private void GetVectors(Object[] objects, ref Vector3[][] vectors)
    {
	   	vectors = new Vector3[objects.Length][];
	   	
	    for(int i = 0; i < objects.Length; i++)
	   	{
		    Transform target = ((GameObject)objects[i]).transform;
            vectors[i] = new Vector3[target.childCount];
     
     	    // Children must be named "00", "01" and so on; points are ordered by name, not by
     	    // sibling order. A missing name makes FindChild return null and throws a
     	    // NullReferenceException.
     	    for(int j = 0; j < target.childCount; j++)
     	    {
     	        if(j < 10)
     	            vectors[i][j] = target.FindChild("0" + j).position;
     	        else
     	            vectors[i][j] = target.FindChild("" + j).position;
     	    }
      	}
    }
}
