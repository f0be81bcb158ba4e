/*
 * Supplies random draws that reseed UnityEngine.Random before each one, stepping a private seed
 * through a fixed multiplier table. Each closed generic type keeps its own static seed state.
 * RandomInt and RandomFloat always use RandomUtil<int>'s sequence, while RandomPick and
 * RandomPickSet use the sequence of their own T.
 */
using UnityEngine;
using System.Collections.Generic;



//随机种子
public class RandomUtil<T>{	
	private static int seed = Random.Range(0, 1000000);
	private static int[] seeds = {1103515245, 2000019100, 1199999209, 1152691279, 1192121969, 1192121969, 1199999459,
		1199999993, 1000002239, 1199999597, 1069096291, 1143833923, 1064408903, 1002781421, 1158462169, 1158462187,
		1158462247, 1158462271, 1158462293, 1158462299, 1158462311, 1158462313, 1158462317, 1158462323, 1158462329,
		1158462379, 1158462401, 1158462443, 1158462469, 1158462511, 1158462517, 1158462523, 1158462583, 1158462587, 
		1158462593, 1158462601, 1158462607, 1158462611, 1158462619, 1158462647, 1158462673, 1158462677, 1158462703,
		1158462707};
	private static int seedposition = 0;

	public static int Seed
	{
		get{
			if(seed == 0)
			{
				seed = Random.Range(0, 1000000);
			}
			// The index advances before use, so the first read takes index 1, and the index wraps
			// to 0 after the last entry.
			seedposition = (seedposition +1) % seeds.Length;
			// C# remainder keeps the result strictly between -32768 and 32768; a result of 0 makes
			// the next read reseed from Random.Range.
			seed = seed * (seeds[seedposition] + 1500)/65536 % 32768;
			return seed;
		}
	}
	
	public static int RandomInt(int lower, int upper)
	{
		Random.seed = RandomUtil<int>.Seed;
		return Random.Range(lower, upper);
	}
	
	public static float RandomFloat(float lower, float upper)
	{
		Random.seed = RandomUtil<int>.Seed;
		return Random.Range(lower, upper);
	}
	
	public static T RandomPick(IList<T> set)
	{
		Random.seed = Seed;
		return set[Random.Range(0, set.Count)];
	}
	
	public static IList<T> RandomPickSet(IList<T> set, int count)
	{
		if(set.Count <= count)
		{
			// When count is at or above the size, this returns the caller's own list rather than a
			// copy.
			return set;
		}
		IList<T> copySet = new List<T>();
		foreach(T i in set)
		{
			copySet.Add(i);
		}
		IList<T> result = new List<T>();
		for(int i = 0; i < count; i++)
		{
			Random.seed = Seed;
			int index = Random.Range(0, copySet.Count);
			
			result.Add(copySet[index]);
			// Remove drops the first element equal to the picked one, so that value cannot be
			// drawn again in this call.
			copySet.Remove(copySet[index]);
		}
		return result;
	}

}
