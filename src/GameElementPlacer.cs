/*
 * Spawns the pooled items that fill each new row of a tube-shaped lane: obstacles, traps, coins,
 * gems, coin stones and idols, each at one of four offsets around the lane axis at a given depth.
 * PlaceObstacle is the per-row entry point. It either plays the next row of a scripted pattern
 * armed by DoSpecialObstacles, or places a random obstacle plus at most one pickup, and may then
 * recurse for a second obstacle. Each placement removes its slot from a shared list of free
 * positions, so items placed by one call land in different slots. Spawn gaps are kept as
 * PlayerPrefs counters, and currSpecial and currSpecialStep carry the active pattern between
 * calls, with step -1 meaning none.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameElementPlacer : MonoBehaviour 
{
	/// <summary>
	/// When true, random placement stops and PlaceObstacle walks through every pattern in list
	/// order, alternating each with a divider pattern.
	/// </summary>
	public static bool debugSpecialObstacles = false;

	/// <summary>
	/// Index into the debug pattern list of the next pattern to play. It starts at 1 in Awake and
	/// rises by one for each non-divider pattern, and placement stops once it equals
	/// debugObstaclesTotal.
	/// </summary>
	int debugSpecialObstacleCounter;
	/// <summary>
	/// Size of the last list assembled in debug or video-recording mode.
	/// </summary>
	int debugObstaclesTotal;
	/// <summary>
	/// Flips on every debug step so that a divider (index 1 of the debug list) is played between
	/// patterns.
	/// </summary>
	bool debugMakeDivider;

	/// <summary>
	/// Column i of a pattern row always maps to entry i here.
	/// </summary>
	Vector3[] availablePositions; //order: { up, right, down, left }; indexes: { 0, 1, 2, 3 };
	/// <summary>
	/// Pools hand out objects that the placer positions and then activates; the multi-pools also
	/// take a model id.
	/// </summary>
	GameObjectMultiPool obstaclePool;
	GameObjectPool coinPool;
	GameObjectPool gemPool;
	GameObjectPool coinStonePool;
	GameObjectPool shooterPool;
	GameObjectPool twisterPool;
	GameObjectPool twisterDoublePool;
	GameObjectMultiPool idolPool;

	/// <summary>
	/// Active pattern, with one row per lane row and one column per entry of availablePositions. In
	/// PlaceObstacle, cell codes 1-99 are standard obstacle model ids, 100 a shooter, 103 a
	/// twister, 104 a double twister and 105 an empty slot; other codes place nothing there, and
	/// 101/102/202/205/305 are read by ShouldPlaceTrap.
	/// </summary>
	int [,] currSpecial;
	/// <summary>
	/// Row of currSpecial to place next, or -1 when no pattern is running; both PlaceObstacle and
	/// IsDoingSpecialObstacle key on -1.
	/// </summary>
	int currSpecialStep;
	int currSpecialStepTotal;

	Lane lane;
	Player player;

	/// <summary>
	/// Number of further rows that take the coin branch regardless of CoinPlacementCounter.
	/// </summary>
	int placeMultiCoinCounter;

	void Awake () 
	{
		// Each lookup is by scene object name, so if a named object is missing, GetComponent is
		// called on null and throws here.
		obstaclePool = GameObject.Find("ObstacleObjectPool").GetComponent<GameObjectMultiPool>();
		coinPool = GameObject.Find("CoinObjectPool").GetComponent<GameObjectPool>();
		gemPool = GameObject.Find("GemObjectPool").GetComponent<GameObjectPool>();
		coinStonePool = GameObject.Find("CoinStoneObjectPool").GetComponent<GameObjectPool>();
		shooterPool = GameObject.Find("ShooterObjectPool").GetComponent<GameObjectPool>();
		twisterPool = GameObject.Find("TwisterObjectPool").GetComponent<GameObjectPool>();
		twisterDoublePool = GameObject.Find("TwisterDoubleObjectPool").GetComponent<GameObjectPool>();
		idolPool = GameObject.Find("IdolObjectPool").GetComponent<GameObjectMultiPool>();
		lane = GameObject.Find("Lane").GetComponent<Lane>();
		player = GameObject.Find("Player").GetComponent<Player>();

		// Starts with no pattern; the tutorial check below may arm one.
		currSpecial = null;
		currSpecialStep = -1;

		debugSpecialObstacleCounter = 1;
		placeMultiCoinCounter = 0;
		
		// Unit offsets from the lane axis; the Add helpers turn each into a roll angle.
		availablePositions = new Vector3[4];
		availablePositions[0] = new Vector3(0f, 1f, 0f);
		availablePositions[1] = new Vector3(1f, 0f, 0f);
		availablePositions[2] = new Vector3(0f, -1f, 0f);
		availablePositions[3] = new Vector3(-1f, 0f, 0f);
		
		if (Settings.RESET_TUTORIAL)
			PlayerPrefs.SetInt (PlayerPrefsKeys.TutorialMastered, 0);
		
		// Any value other than 1, including the 0 returned for a missing key, arms the tutorial
		// pattern special0 for the first rows.
		if (PlayerPrefs.GetInt (PlayerPrefsKeys.TutorialMastered) != 1)
		{	// tutorial level
			DoSpecialObstacles(-1, 0f); // tutorial
		}
		
		// With the more-coins powerup active, the first coin gap is drawn from the bonus range
		// instead of the normal one.
		if (PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_MORE_COINS))
			PlayerPrefs.SetInt(PlayerPrefsKeys.CoinPlacementCounter, UnityEngine.Random.Range(Settings.COIN_BONUS_AFTER_STEPS_MIN, Settings.COIN_BONUS_AFTER_STEPS_MAX));
	}


	/// <summary>
	/// Arms a pattern: id -1 takes the tutorial pattern, 0 a random entry of a tier-filtered list,
	/// and any other value is used directly as an index into that list. The lists are rebuilt on
	/// every call, and the pattern's row 0 is placed by the next PlaceObstacle call.
	/// </summary>
	void DoSpecialObstacles(int id, float playerPosZ)
	{
		List<int[,]> easyObstacles = new List<int[,]>();
		List<int[,]> mediumObstacles = new List<int[,]>();
		List<int[,]> hardObstacles = new List<int[,]>();
		
		mediumObstacles.Add(SpecialObstacles.special44);
		hardObstacles.Add(SpecialObstacles.special45);
		hardObstacles.Add(SpecialObstacles.special43);
		
		mediumObstacles.Add(SpecialObstacles.special42);
		mediumObstacles.Add(SpecialObstacles.special41);	
		hardObstacles.Add(SpecialObstacles.special40);
		
		hardObstacles.Add(SpecialObstacles.special39);
		hardObstacles.Add(SpecialObstacles.special38);
		hardObstacles.Add(SpecialObstacles.special37);
		
		easyObstacles.Add(SpecialObstacles.special1);
		easyObstacles.Add(SpecialObstacles.special2);
		mediumObstacles.Add(SpecialObstacles.special3);
		easyObstacles.Add(SpecialObstacles.special4);
		easyObstacles.Add(SpecialObstacles.special5);
		mediumObstacles.Add(SpecialObstacles.special6);
		easyObstacles.Add(SpecialObstacles.special7);
		mediumObstacles.Add(SpecialObstacles.special8);
		mediumObstacles.Add(SpecialObstacles.special9);
		easyObstacles.Add(SpecialObstacles.special10);
		mediumObstacles.Add(SpecialObstacles.special11);
		mediumObstacles.Add(SpecialObstacles.special12);
		mediumObstacles.Add(SpecialObstacles.special13);
		mediumObstacles.Add(SpecialObstacles.special14);
		mediumObstacles.Add(SpecialObstacles.special15);
		mediumObstacles.Add(SpecialObstacles.special16);
		easyObstacles.Add(SpecialObstacles.special17);
		easyObstacles.Add(SpecialObstacles.special18);
		mediumObstacles.Add(SpecialObstacles.special19);
		mediumObstacles.Add(SpecialObstacles.special20);
		easyObstacles.Add(SpecialObstacles.special21);
		mediumObstacles.Add(SpecialObstacles.special22);
		mediumObstacles.Add(SpecialObstacles.special23);
		mediumObstacles.Add(SpecialObstacles.special24);
		mediumObstacles.Add(SpecialObstacles.special25);
		hardObstacles.Add(SpecialObstacles.special26);
		hardObstacles.Add(SpecialObstacles.special27);
		mediumObstacles.Add(SpecialObstacles.special28);
		easyObstacles.Add(SpecialObstacles.special29);
		easyObstacles.Add(SpecialObstacles.special30);
		hardObstacles.Add(SpecialObstacles.special31);
		hardObstacles.Add(SpecialObstacles.special32);
		hardObstacles.Add(SpecialObstacles.special33);
		hardObstacles.Add(SpecialObstacles.special34);
		mediumObstacles.Add(SpecialObstacles.special35);
		hardObstacles.Add(SpecialObstacles.special36);

		// Early sessions before EASEYMODE_UNTIL_POS get only easy patterns; otherwise easy plus
		// medium before MEDIUM_OBSTACLES_UNTIL_POS, and medium plus hard from there on. For
		// example, past that limit the list holds 21 medium then 13 hard patterns, 34 entries in
		// all.
		List<int[,]> possibleObstacles = new List<int[,]> ();
		if (PlayerPrefs.GetInt(PlayerPrefsKeys.GameplayCount) < Settings.GAMEPLAY_SESSIONS_EASYMODE && playerPosZ < Settings.EASEYMODE_UNTIL_POS)
		{
			possibleObstacles.AddRange(easyObstacles);
		}
		else
		{
			if (playerPosZ < Settings.MEDIUM_OBSTACLES_UNTIL_POS)
			{
				possibleObstacles.AddRange(easyObstacles);
				possibleObstacles.AddRange(mediumObstacles);
			}
			else
			{
				possibleObstacles.AddRange(mediumObstacles);
				possibleObstacles.AddRange(hardObstacles);
			}
		}
		
		
		// While recording video, all 45 patterns are offered regardless of progress.
		if (Player.videoRecording)
		{
			possibleObstacles.Clear();
			possibleObstacles.AddRange(easyObstacles);
			possibleObstacles.AddRange(mediumObstacles);
			possibleObstacles.AddRange(hardObstacles);
			debugObstaclesTotal = possibleObstacles.Count;
		}
		
		// Debug order is two dividers, easy, three dividers, medium, three dividers, hard, so
		// index 1 is always a divider, which the debug branch of PlaceObstacle uses.
		if (debugSpecialObstacles)
		{
			possibleObstacles.Clear();
			
			List<int[,]> smallObstacles = new List<int[,]>();
			smallObstacles.Add(SpecialObstacles.debugDevider);
			smallObstacles.Add(SpecialObstacles.debugDevider);
			
			List<int[,]> bigObstacles = new List<int[,]>();
			bigObstacles.Add(SpecialObstacles.debugDevider);
			bigObstacles.Add(SpecialObstacles.debugDevider);
			bigObstacles.Add(SpecialObstacles.debugDevider);
			
			possibleObstacles.AddRange(smallObstacles);
			possibleObstacles.AddRange(easyObstacles);
			possibleObstacles.AddRange(bigObstacles);
			possibleObstacles.AddRange(mediumObstacles);
			possibleObstacles.AddRange(bigObstacles);
			possibleObstacles.AddRange(hardObstacles);
			debugObstaclesTotal = possibleObstacles.Count;
		}
		
		// Index 0 of the list can only be reached through this random draw, since 0 as an argument
		// means pick randomly.
		if (id == 0)
		{
			id = Random.Range(0, possibleObstacles.Count);
		}

		if (id == -1)
		{
			currSpecial = SpecialObstacles.special0;	// tutorial
		}
		else
		{
			currSpecial = possibleObstacles[id];
		}

		// Row count of the pattern; PlaceObstacle ends the pattern when currSpecialStep reaches
		// it.
		currSpecialStepTotal = currSpecial.GetLength(0);
		currSpecialStep = 0;
	}

	/// <summary>
	/// True while a pattern still has rows left to place.
	/// </summary>
	public bool IsDoingSpecialObstacle()
	{
		if (currSpecialStep == -1)
			return false;
		return true;
	}

	/// <summary>
	/// Scans the row at currSpecialStep for trap codes. Since PlaceObstacle advances the step,
	/// calling this after PlaceObstacle reports the following row.
	/// </summary>
	public int ShouldPlaceTrap()
	{
		int traptype = 0;	// 0 none, 1 shooter, 2 twister, 3 double, 4 empty(plus), 5 empty(double plus), 6 empty(plus with hook)
		if (IsDoingSpecialObstacle())
		{
			// The loops run in this fixed order, so a later code overrides an earlier one: a row
			// holding both 102 and 305 yields 6.
			for (int i = 0; i < currSpecial.GetLength(1); i++)
			{
				if (currSpecial[currSpecialStep, i] == 101)
					traptype = 1;
			}

			for (int i = 0; i < currSpecial.GetLength(1); i++)
			{
				if (currSpecial[currSpecialStep, i] == 102)
					traptype = 2;
			}

			for (int i = 0; i < currSpecial.GetLength(1); i++)
			{
				if (currSpecial[currSpecialStep, i] == 202)
					traptype = 3;
			}
			
			for (int i = 0; i < currSpecial.GetLength(1); i++)
			{
				if (currSpecial[currSpecialStep, i] == 105)
					traptype = 4;
			}

			for (int i = 0; i < currSpecial.GetLength(1); i++)
			{
				if (currSpecial[currSpecialStep, i] == 205)
					traptype = 5;
			}

			for (int i = 0; i < currSpecial.GetLength(1); i++)
			{
				if (currSpecial[currSpecialStep, i] == 305)
					traptype = 6;
			}
		}
		return traptype;
	}

	/// <summary>
	/// Places one lane row at depth posZ. An active pattern takes priority, then debug mode, then
	/// random placement. The optional list holds slots still free in this row and is shared with
	/// the recursive call at the end, so every placement shrinks it.
	/// </summary>
	public void PlaceObstacle(float posZ, Material mat, List<Vector3> currAvailablePositions = null) 
	{
		// Each column is handled on its own with a one-entry list, so the helper's random pick
		// lands on exactly that column's slot.
		if (currSpecialStep != -1)
		{
			for (int i = 0; i < currSpecial.GetLength(1); i++)
			{
				// Codes 1-99 are passed through as the obstacle model id.
				if (currSpecial[currSpecialStep, i] < 100 && currSpecial[currSpecialStep, i] > 0)
				{
					currAvailablePositions = new List<Vector3>();
					currAvailablePositions.Add(availablePositions[i]);
					AddStandardObstacle(posZ, mat, currAvailablePositions, currSpecial[currSpecialStep, i]);
				}
				else if (currSpecial[currSpecialStep, i] == 100)	//shooter
				{
					currAvailablePositions = new List<Vector3>();
					currAvailablePositions.Add(availablePositions[i]);
					AddShooter(posZ, mat, currAvailablePositions);
				}
				else if (currSpecial[currSpecialStep, i] == 103)	//twister
				{
					currAvailablePositions = new List<Vector3>();
					currAvailablePositions.Add(availablePositions[i]);
					AddTwister(posZ, mat, currAvailablePositions);
				}
				else if (currSpecial[currSpecialStep, i] == 104)	//twister double
				{
					currAvailablePositions = new List<Vector3>();
					currAvailablePositions.Add(availablePositions[i]);
					AddTwisterDouble(posZ, mat, currAvailablePositions);
				}
				else if (currSpecial[currSpecialStep, i] == 105)	//nothing
				{
					// Code 105 spawns nothing; only the list is rebuilt.
					currAvailablePositions = new List<Vector3>();
					currAvailablePositions.Add(availablePositions[i]);
				}
			}
			
			// Advances after the whole row. On the last row the step returns to -1, so a 3-row
			// pattern plays steps 0, 1, 2 and the fourth call falls through to random placement.
			currSpecialStep ++;
			if (currSpecialStep == currSpecialStepTotal)
				currSpecialStep = -1;
			
			return;
		}
		// Alternates divider and next pattern; once the counter equals debugObstaclesTotal, later
		// rows stay empty.
		if (debugSpecialObstacles)
		{
			Debug.Log("Special Obstacle: " + debugSpecialObstacleCounter + " of " + debugObstaclesTotal);
			if (debugSpecialObstacleCounter == debugObstaclesTotal)
				return;
			
			if (debugMakeDivider)
			{
				debugMakeDivider = false;
				DoSpecialObstacles(1, posZ);
			}
			else
			{
				debugMakeDivider = true;
				DoSpecialObstacles(debugSpecialObstacleCounter, posZ);
				debugSpecialObstacleCounter ++;
			}
			return;
		}
		
		// && binds tighter than ||, so every even row, or one odd row in 25 past the start tiles,
		// gets no standard obstacle; the 1-in-25 draw is only rolled on odd rows.
		if (posZ % 2 == 0 || Random.Range(0, 25) == 0 && posZ > Lane.startTileAmount)
		{
			// A pattern may start only on an even row, with a 1-in-10 chance and never during
			// invincibility or a bonus level; its first row is placed on the next call.
			if (!player.isInvincible && Random.Range(0, 10) == 0 && !lane.IsBonusLevel() && posZ%2==0)
			{	// special obstacles
				DoSpecialObstacles(0, posZ);
			}
			return;
		}
		
		// Without a list, all four slots are free.
		if (currAvailablePositions == null)
		{
			currAvailablePositions = new List<Vector3>();
			for (int i = 0; i < availablePositions.Length; i++)
			{
				currAvailablePositions.Add(availablePositions[i]);
			}
		}

		// Model id 1 takes the pool's default object rather than a specific model.
		AddStandardObstacle(posZ, mat, currAvailablePositions, 1);

		// At most one pickup per call, tested in the order idol, coin, gem, coin stone. The idol
		// counter is reset even when GetIdolId returns -1 and nothing is placed.
		if (PlayerPrefs.GetInt(PlayerPrefsKeys.IdolCounter) <= 0 && !lane.IsBonusLevel())
		{
			PlaceIdol(posZ, GetIdolId(), currAvailablePositions);
			// Random.Range with ints excludes the upper bound, so the next idol gap is 100 to 149.
			PlayerPrefs.SetInt(PlayerPrefsKeys.IdolCounter, UnityEngine.Random.Range(100,150));
		}
		else if (PlayerPrefs.GetInt(PlayerPrefsKeys.CoinPlacementCounter) <= 0 || lane.IsBonusLevel() || placeMultiCoinCounter > 0)
		{
			// The coin branch also runs on bonus levels and during a multi-coin streak, and it
			// always resets the coin gap.
			if (PowerupManager.instance.IsPowerupActive(PowerupManager.POWERUP_MORE_COINS))
				PlayerPrefs.SetInt(PlayerPrefsKeys.CoinPlacementCounter, UnityEngine.Random.Range(Settings.COIN_BONUS_AFTER_STEPS_MIN, Settings.COIN_BONUS_AFTER_STEPS_MAX));
			else
				PlayerPrefs.SetInt(PlayerPrefsKeys.CoinPlacementCounter, UnityEngine.Random.Range(Settings.COIN_AFTER_STEPS_MIN, Settings.COIN_AFTER_STEPS_MAX));

			PlaceCoin(posZ, currAvailablePositions);

			if (placeMultiCoinCounter > 0)
				placeMultiCoinCounter--;

			// When no streak is running, a 1-in-10 roll starts one: 1 extra coin row before
			// MEDIUM_OBSTACLES_UNTIL_POS, otherwise 2, or 5 on a further 1-in-10 roll.
			if (placeMultiCoinCounter == 0 && Random.Range(0, 10) == 0)
			{
				if (posZ < Settings.MEDIUM_OBSTACLES_UNTIL_POS)
					placeMultiCoinCounter = 1;
				else
				{
					placeMultiCoinCounter = 2;
					if (Random.Range(0, 10) == 0)
					{
						placeMultiCoinCounter = 5;
					}
				}
			}
		}
		else if (PlayerPrefs.GetInt(PlayerPrefsKeys.CartPlacementCounter) <= 0 && !lane.IsBonusLevel())
		{	//dont place gems in bonus levels
			// PlaceGem names its object Cart_Item, and GameObject.Find only sees active objects,
			// so no second gem spawns while one is active.
			if (GameObject.Find("Cart_Item") == null)
			{
				if (!player.isInvincible)
				{	// dont place carts while player is invincible
					PlayerPrefs.SetInt(PlayerPrefsKeys.CartPlacementCounter, UnityEngine.Random.Range(Settings.CART_AFTER_STEPS_MIN, Settings.CART_AFTER_STEPS_MAX));
					PlaceGem(posZ, currAvailablePositions);
				}
			}
		}
		else if (PlayerPrefs.GetInt(PlayerPrefsKeys.CoinStonePlacementCounter) <= 0 && !lane.IsBonusLevel()
			     && GameObject.Find("CoinStone") == null)
		{
			// As with gems, the gap is reset only when a stone is actually placed, so the attempt
			// repeats on later rows until the player is not invincible.
			if (!player.isInvincible)
			{	// dont place coin stone while player is invincible
				PlayerPrefs.SetInt(PlayerPrefsKeys.CoinStonePlacementCounter, UnityEngine.Random.Range(Settings.COIN_STONE_AFTER_STEPS_MIN, Settings.COIN_STONE_AFTER_STEPS_MAX));
				PlaceCoinStone(posZ, currAvailablePositions);
			}
		}

		// Recurses with the same shrunken list. After one obstacle and no pickup 3 slots remain,
		// giving a 1-in-2 chance before MEDIUM_OBSTACLES_UNTIL_POS and certainty after it, since
		// Range(0, 1) is always 0. With a pickup too, 2 remain, giving 1 in 3 or 1 in 2. The
		// recursive call re-rolls the row gate and the pickup chain.
		if (currAvailablePositions.Count >= 2)
		{	//second start tile obstacle
			int chance;
			if (currAvailablePositions.Count == 3)
			{
				if (posZ <= Settings.MEDIUM_OBSTACLES_UNTIL_POS)
					chance = 2;
				else
					chance = 1;
			}
			else
			{
				if (posZ <= Settings.MEDIUM_OBSTACLES_UNTIL_POS)
					chance = 3;
				else
					chance = 2;
			}
			
			if (Random.Range(0, chance) == 0)
				PlaceObstacle(posZ, mat, currAvailablePositions);
		}
	}

	/// <summary>
	/// Collects idols 1 to 5 whose UnlockedIdol key (key name plus number) is still 0 and returns
	/// one at random, or -1 when all five are unlocked, which makes PlaceIdol place nothing.
	/// </summary>
	int GetIdolId()
	{
		int id = 1;
		List<int> idolsLocked = new List<int>();

		for (int i = 1; i <= 5; i++)
		{
			if (PlayerPrefs.GetInt(PlayerPrefsKeys.UnlockedIdol + i) == 0)
				idolsLocked.Add(i);
		}

		if (idolsLocked.Count == 0)
			return -1;

		id = idolsLocked[UnityEngine.Random.Range(0, idolsLocked.Count)];

		return id;
	}

	/// <summary>
	/// Takes an obstacle from the pool, moves its FallObject model under it, applies the row
	/// material, and puts it in a random free slot, removing that slot from the list. The list must
	/// hold at least one slot; with an empty list the indexer throws.
	/// </summary>
	void AddStandardObstacle(float posZ, Material mat, List<Vector3> currAvailablePositions, int modelID)
	{
		GameObject obstacle;
		if (modelID == 1)
			obstacle = obstaclePool.GetPooledObject();
		else
			obstacle = obstaclePool.GetPooledObject(modelID);

		obstacle.GetComponent<FallObject>().model.transform.SetParent(obstacle.transform);
		obstacle.GetComponent<FallObject>().model.GetComponent<MeshRenderer>().material = mat;
		
		int index = UnityEngine.Random.Range(0, currAvailablePositions.Count);
		Vector3 randPos = currAvailablePositions[index];
		currAvailablePositions.RemoveAt(index);

		// Rolls the object around z by slot: up 0, right -90, down 180, left 90 degrees; any other
		// vector keeps 0.
		float randAngle = 0f;
		if (randPos == availablePositions[0])
		{
			randAngle = 0f;
		}
		else if (randPos == availablePositions[1])
		{
			randAngle = -90f;
		}
		else if (randPos == availablePositions[2])
		{
			randAngle = 180f;
		}
		else if (randPos == availablePositions[3])
		{
			randAngle = 90f;
		}
			
		// The slot supplies x and y and posZ the depth, so the right slot at posZ 12 gives local
		// position (1, 0, 12) with roll -90.
		randPos.z = posZ;
		obstacle.transform.localPosition = randPos;
		obstacle.transform.localEulerAngles = new Vector3(0f, 0f, randAngle);
		obstacle.SetActive(true);
	}	//AddStandardObstacle

	/// <summary>
	/// Same placement and roll as AddStandardObstacle, with the object drawn from the shooter pool.
	/// </summary>
	void AddShooter(float posZ, Material mat, List<Vector3> currAvailablePositions)
	{
		GameObject obstacle = shooterPool.GetPooledObject();

		obstacle.GetComponent<FallObject>().model.transform.SetParent(obstacle.transform);
		obstacle.GetComponent<FallObject>().model.GetComponent<MeshRenderer>().material = mat;
		
		int index = UnityEngine.Random.Range(0, currAvailablePositions.Count);
		Vector3 randPos = currAvailablePositions[index];
		currAvailablePositions.RemoveAt(index);
		
		float randAngle = 0f;
		if (randPos == availablePositions[0])
		{
			randAngle = 0f;
		}
		else if (randPos == availablePositions[1])
		{
			randAngle = -90f;
		}
		else if (randPos == availablePositions[2])
		{
			randAngle = 180f;
		}
		else if (randPos == availablePositions[3])
		{
			randAngle = 90f;
		}
		
		randPos.z = posZ;
		obstacle.transform.localPosition = randPos;
		obstacle.transform.localEulerAngles = new Vector3(0f, 0f, randAngle);
		obstacle.SetActive(true);
	}	//AddShooter

	/// <summary>
	/// Same placement and roll as AddStandardObstacle, with the object drawn from the twister pool.
	/// </summary>
	void AddTwister(float posZ, Material mat, List<Vector3> currAvailablePositions)
	{
		GameObject obstacle = twisterPool.GetPooledObject();

		obstacle.GetComponent<FallObject>().model.transform.SetParent(obstacle.transform);
		obstacle.GetComponent<FallObject>().model.GetComponent<MeshRenderer>().material = mat;
		
		int index = UnityEngine.Random.Range(0, currAvailablePositions.Count);
		Vector3 randPos = currAvailablePositions[index];
		currAvailablePositions.RemoveAt(index);
		
		float randAngle = 0f;
		if (randPos == availablePositions[0])
		{
			randAngle = 0f;
		}
		else if (randPos == availablePositions[1])
		{
			randAngle = -90f;
		}
		else if (randPos == availablePositions[2])
		{
			randAngle = 180f;
		}
		else if (randPos == availablePositions[3])
		{
			randAngle = 90f;
		}
		
		randPos.z = posZ;
		obstacle.transform.localPosition = randPos;
		obstacle.transform.localEulerAngles = new Vector3(0f, 0f, randAngle);
		obstacle.SetActive(true);
	}	//AddTwister

	/// <summary>
	/// Same placement and roll as AddStandardObstacle, with the object drawn from the double
	/// twister pool.
	/// </summary>
	void AddTwisterDouble(float posZ, Material mat, List<Vector3> currAvailablePositions)
	{
		GameObject obstacle = twisterDoublePool.GetPooledObject();

		obstacle.GetComponent<FallObject>().model.transform.SetParent(obstacle.transform);
		obstacle.GetComponent<FallObject>().model.GetComponent<MeshRenderer>().material = mat;
		
		int index = UnityEngine.Random.Range(0, currAvailablePositions.Count);
		Vector3 randPos = currAvailablePositions[index];
		currAvailablePositions.RemoveAt(index);
		
		float randAngle = 0f;
		if (randPos == availablePositions[0])
		{
			randAngle = 0f;
		}
		else if (randPos == availablePositions[1])
		{
			randAngle = -90f;
		}
		else if (randPos == availablePositions[2])
		{
			randAngle = 180f;
		}
		else if (randPos == availablePositions[3])
		{
			randAngle = 90f;
		}
		
		randPos.z = posZ;
		obstacle.transform.localPosition = randPos;
		obstacle.transform.localEulerAngles = new Vector3(0f, 0f, randAngle);
		obstacle.SetActive(true);
	}	//AddTwisterDouble

	/// <summary>
	/// Puts a coin in a random free slot, all four when no list is given, removes that slot, and
	/// turns the coin toward (0, 0, posZ) so it faces the lane axis at its own depth.
	/// </summary>
	public void PlaceCoin(float posZ, List<Vector3> currAvailablePositions = null)
	{
		if (currAvailablePositions == null)
		{
			currAvailablePositions = new List<Vector3>();
			for (int i = 0; i < availablePositions.Length; i++)
			{
				currAvailablePositions.Add(availablePositions[i]);
			}
		}

		GameObject coin = coinPool.GetPooledObject();
		coin.GetComponent<FallObject>().model.transform.SetParent(coin.transform);
		
		int index = UnityEngine.Random.Range(0, currAvailablePositions.Count);
		Vector3 randPos = currAvailablePositions[index];
		currAvailablePositions.RemoveAt(index);
		
		randPos.z = posZ;
		coin.transform.localPosition = randPos;
		coin.transform.LookAt(new Vector3(0f, 0f, posZ));
		coin.SetActive(true);
	}

	/// <summary>
	/// Uses the given local position as is, without consuming any slot.
	/// </summary>
	public void PlaceCoinAtPosition(Vector3 pos)
	{
		GameObject coin = coinPool.GetPooledObject();
		coin.GetComponent<FallObject>().model.transform.SetParent(coin.transform);
		
		coin.transform.localPosition = pos;
		coin.transform.LookAt(new Vector3(0f, 0f, pos.z));
		coin.SetActive (true);
	}

	/// <summary>
	/// Same slot handling as PlaceCoin with an object from the gem pool; the Cart_Item name is what
	/// PlaceObstacle's Find check looks for.
	/// </summary>
	public void PlaceGem(float posZ, List<Vector3> currAvailablePositions = null)
	{
		if (currAvailablePositions == null)
		{
			currAvailablePositions = new List<Vector3>();
			for (int i = 0; i < availablePositions.Length; i++)
			{
				currAvailablePositions.Add(availablePositions[i]);
			}
		}
	
		GameObject gem = gemPool.GetPooledObject();
	    gem.GetComponent<FallObject>().model.transform.SetParent(gem.transform);

		int index = UnityEngine.Random.Range(0, currAvailablePositions.Count);
		Vector3 randPos = currAvailablePositions[index];
		currAvailablePositions.RemoveAt(index);
		
		randPos.z = posZ;
		gem.transform.localPosition = randPos;
		gem.transform.LookAt(new Vector3(0f, 0f, posZ));
		gem.name = "Cart_Item";
		gem.SetActive(true);
	}

	/// <summary>
	/// Same slot handling as PlaceCoin with an object from the coin stone pool; the CoinStone name
	/// matches the Find check in PlaceObstacle.
	/// </summary>
	public void PlaceCoinStone(float posZ, List<Vector3> currAvailablePositions = null)
	{
		Debug.Log("PlaceCoinStone");
		if (currAvailablePositions == null)
		{
			currAvailablePositions = new List<Vector3>();
			for (int i = 0; i < availablePositions.Length; i++)
			{
				currAvailablePositions.Add(availablePositions[i]);
			}
		}
		
		GameObject coin = coinStonePool.GetPooledObject();
	    coin.GetComponent<FallObject>().model.transform.SetParent(coin.transform);

		int index = UnityEngine.Random.Range(0, currAvailablePositions.Count);
		Vector3 randPos = currAvailablePositions[index];
		currAvailablePositions.RemoveAt(index);
		
		randPos.z = posZ;
		coin.transform.localPosition = randPos;
		coin.transform.LookAt(new Vector3(0f, 0f, posZ));
		coin.name = "CoinStone";
		coin.SetActive(true);
	}	//PlaceCoinStone

	public void PlaceIdol(float posZ, int idolID, List<Vector3> currAvailablePositions = null)
	{
		// -1 is what GetIdolId returns when every idol is unlocked; any other id selects the model
		// from the multi-pool.
		if (idolID == -1)
			return;

		if (currAvailablePositions == null)
		{
			currAvailablePositions = new List<Vector3>();
			for (int i = 0; i < availablePositions.Length; i++)
			{
				currAvailablePositions.Add(availablePositions[i]);
			}
		}

		GameObject idol = idolPool.GetPooledObject(idolID);
	    idol.GetComponent<FallObject>().model.transform.SetParent(idol.transform);

		int index = UnityEngine.Random.Range(0, currAvailablePositions.Count);
		Vector3 randPos = currAvailablePositions[index];
		currAvailablePositions.RemoveAt(index);
		
		randPos.z = posZ;
		idol.transform.localPosition = randPos;
		idol.transform.LookAt(new Vector3(0f, 0f, posZ));
		idol.SetActive(true);
	}	//PlaceIdol
}
