using UnityEngine;

/// <summary>
/// The level's insect spawner: counts the level's seconds, spawns each level's insects on a plain
/// timeline through InsectsManager, and schedules the tasks.
/// </summary>
public class InsectsLocus : MonoBehaviour
{
	public Fps fps = new Fps();

	private const int LAST_SECOND = 190;	// past 183 (no special insect): clear and start over
	private const float TASK_DELAY = 30;

	// kinds of a timeline row
	private const int SINGLE = 0;		// free single insects, n of them; they respawn when they die
	private const int CLIMB = 1;		// climbers on locus, n of them
	private const int QUEUE = 2;		// a queue group on locus, n = queue number
	private const int SEQUENCE = 3;		// a sequential group on locus, n = member number
	private const int GOLDBOX = 4;		// gold-box bugs (type 8), n of them, one life

	// Records of type plus five profession flags, as TexturesManager.InitInsectsTexs reads them.
	// Every level loads the butterfly wealth (4,4) for SmallGamesManager's special insect.
	private static int[][] LEVEL_TEXS = new int[][]
	{
		new int[]{0,1,0,0,0,1, 1,1,0,0,0,0, 4,1,0,0,0,1, 7,1,0,0,0,0, 8,1,0,0,0,0},
		new int[]{1,1,0,1,0,1, 2,1,0,1,0,0, 4,1,0,1,0,1, 7,1,0,0,1,0, 8,1,0,0,0,0},
		new int[]{2,1,0,1,0,1, 3,1,0,1,0,1, 4,0,0,0,0,1, 5,1,0,1,1,0, 8,1,0,0,0,0},
		new int[]{0,1,0,1,1,1, 4,1,1,0,1,1, 5,0,0,0,1,0, 6,1,1,1,1,0, 8,1,0,0,0,0},
		new int[]{1,1,1,0,1,1, 3,0,0,1,0,0, 4,0,1,1,1,1, 6,1,0,1,1,1, 7,0,0,0,0,1, 8,1,0,0,0,0}
	};

	// One row per spawn: second, kind, type, profession, scale, locus, n.
	// Climbers keep loci 5..12 (they write y = -8 into the shared locus), groups use 31..58.
	private static int[][,] TIMELINES = new int[][,]
	{
		new int[,]{
			{1,SINGLE,4,0,20,0,3}, {2,SINGLE,0,0,18,0,3}, {5,CLIMB,7,0,24,5,1}, {10,QUEUE,4,0,20,31,0},
			{20,SINGLE,1,0,20,0,2}, {30,SEQUENCE,0,0,18,32,5}, {45,GOLDBOX,8,0,24,0,1}, {60,SINGLE,0,4,24,0,1},
			{75,QUEUE,1,0,20,33,1}, {90,GOLDBOX,8,0,32,0,1}, {105,SEQUENCE,4,0,20,34,5}, {120,CLIMB,7,0,24,6,1},
			{135,QUEUE,0,0,18,35,2}, {150,GOLDBOX,8,0,40,0,1}, {165,SEQUENCE,1,0,20,36,6}
		},
		new int[,]{
			{1,SINGLE,1,0,20,0,3}, {2,SINGLE,2,0,22,0,2}, {5,CLIMB,7,3,26,7,1}, {10,QUEUE,4,0,20,37,3},
			{20,SINGLE,4,2,26,0,1}, {30,SEQUENCE,2,0,22,38,5}, {45,GOLDBOX,8,0,24,0,1}, {60,SINGLE,1,2,22,0,2},
			{75,QUEUE,1,4,22,39,4}, {90,GOLDBOX,8,0,32,0,1}, {105,SEQUENCE,2,2,24,40,4}, {120,CLIMB,7,0,24,8,1},
			{135,QUEUE,4,0,20,41,5}, {150,GOLDBOX,8,0,40,0,1}, {165,SEQUENCE,1,0,20,42,6}
		},
		new int[,]{
			{1,SINGLE,3,0,24,0,3}, {2,SINGLE,2,0,22,0,2}, {5,CLIMB,5,0,24,9,1}, {10,QUEUE,2,0,22,43,6},
			{20,SINGLE,5,2,26,0,1}, {30,SEQUENCE,3,0,24,44,5}, {45,GOLDBOX,8,0,24,0,1}, {60,SINGLE,3,2,30,0,1},
			{75,QUEUE,2,4,24,45,7}, {90,GOLDBOX,8,0,32,0,1}, {105,SEQUENCE,5,3,26,46,4}, {120,SINGLE,2,2,26,0,1},
			{135,QUEUE,3,4,26,47,8}, {150,GOLDBOX,8,0,40,0,1}, {165,SEQUENCE,2,0,22,48,6}
		},
		new int[,]{
			{1,SINGLE,0,0,18,0,3}, {2,SINGLE,6,1,26,0,2}, {5,CLIMB,6,0,26,10,1}, {10,QUEUE,0,2,20,49,9},
			{20,SINGLE,4,3,28,0,1}, {30,SEQUENCE,6,2,26,50,5}, {45,GOLDBOX,8,0,24,0,1}, {60,SINGLE,0,3,22,0,2},
			{75,QUEUE,4,1,30,51,10}, {90,GOLDBOX,8,0,32,0,1}, {105,SEQUENCE,0,4,22,52,4}, {120,SINGLE,5,3,26,0,1},
			{135,QUEUE,6,3,28,53,11}, {150,GOLDBOX,8,0,40,0,1}, {165,SEQUENCE,4,0,20,54,6}
		},
		new int[,]{
			{1,SINGLE,1,0,20,0,3}, {2,SINGLE,6,2,26,0,2}, {5,CLIMB,7,4,28,11,1}, {10,QUEUE,4,2,24,55,12},
			{20,SINGLE,4,1,30,0,1}, {30,SEQUENCE,3,2,26,56,5}, {45,GOLDBOX,8,0,24,0,1}, {60,SINGLE,6,4,28,0,1},
			{75,QUEUE,1,4,22,57,0}, {90,GOLDBOX,8,0,32,0,1}, {105,SEQUENCE,6,3,28,58,4}, {120,CLIMB,6,0,26,12,1},
			{135,QUEUE,4,3,26,31,1}, {150,GOLDBOX,8,0,40,0,1}, {165,SEQUENCE,1,1,24,32,6}
		}
	};

	private bool bStarted;

	void Update()
	{
		if (Main.main == null)
			return;
		if (bStarted == false)
		{
			// The level starts when the tutorial, if any, is over: its textures replace the tutorial's.
			if (Main.main.helpState >= 0 || GameObject.Find("help(Clone)"))
				return;
			bStarted = true;
			if (Main.main.texturesManager != null)
				Main.main.texturesManager.InitInsectsTexs(LEVEL_TEXS[Main.main.currentLevel - 1]);
			InvokeRandomTask();
		}
		// Seconds stand still in the tutorial and outside a fight.
		if (fps.UpdateTime(true))
			Spawn(fps.second);
	}

	void Spawn(int second)
	{
		int[,] timeline = TIMELINES[Main.main.currentLevel - 1];
		for (int i = 0; i < timeline.GetLength(0); i++)
		{
			if (timeline[i, 0] == second && CanSpawn(timeline[i, 2], timeline[i, 3]))
				SpawnRow(timeline[i, 1], timeline[i, 2], timeline[i, 3], timeline[i, 4], timeline[i, 5], timeline[i, 6]);
		}
		if (second >= LAST_SECOND)
		{
			Main.main.insectsManager.AccelerateClearAll();
			fps.setSecond(0);
		}
	}

	// Only kinds with an award whose textures were loaded.
	bool CanSpawn(int type, int profession)
	{
		TexturesManager texs = Main.main.texturesManager;
		return GameInfo.INSECTS_AWARDS[type, profession] > 0 && texs != null && texs.insectsTexs != null &&
			texs.insectsTexs[type, profession, 0] != null;
	}

	void SpawnRow(int kind, int type, int profession, int scale, int locus, int n)
	{
		InsectsManager manager = Main.main.insectsManager;
		Insects group;
		switch (kind)
		{
		case SINGLE:
			for (int i = 0; i < n; i++)
				manager.InitInsect(type, profession, scale, -0.4f, false);
			break;
		case CLIMB:
			for (int i = 0; i < n; i++)
				manager.InitClimbeInsect(type, profession, locus, scale, false);
			break;
		case QUEUE:
			group = manager.SpawnQueueLocus(type, profession, locus, 0.05f, n, 2, scale, false);
			if (group != null)
				group.StartMove(0);
			break;
		case SEQUENCE:
			group = manager.SpawnSequentialLocus(type, profession, locus, 0.06f, n, 2, scale, true);
			if (group != null)
				group.StartMove(1);
			break;
		case GOLDBOX:
			for (int i = 0; i < n; i++)
				manager.InitInsect(type, profession, scale, -0.2f, true);
			break;
		}
	}

	void InvokeRandomTask()
	{
		Invoke("RandomTask", TASK_DELAY);
	}

	// A task for a kind of the level; the reward (kills x 5 x award) stays under 1000.
	void RandomTask()
	{
		int[,] timeline = TIMELINES[Main.main.currentLevel - 1];
		int count = timeline.GetLength(0);
		int first = Random.Range(0, count);
		for (int i = 0; i < count; i++)
		{
			int row = (first + i) % count;
			int type = timeline[row, 2];
			int profession = timeline[row, 3];
			if (timeline[row, 1] != GOLDBOX && CanSpawn(type, profession))
			{
				int kill = Random.Range(5, 16);
				int most = 999 / (5 * GameInfo.INSECTS_AWARDS[type, profession]);
				if (kill > most)
					kill = most;
				TaskPanel.CreateNewTask(kill, type, profession);
				return;
			}
		}
	}
}
