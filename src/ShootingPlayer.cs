/*
 * Keeps one player's name, icon and win flag, plus a score and a win state for each of three
 * rounds indexed from zero. The round methods ignore indexes of three or more.
 */
using UnityEngine;

public class ShootingPlayer
{ 
	public class RoundData
	{
		public int score;
		public bool isWin;
	}

	public Sprite playerIcon;
	public string playerName;
	public string[] IndexNumber;

	public bool isWin; //is this player win?

	public RoundData[] rounds = new RoundData[] { new RoundData(), new RoundData(), new RoundData() }; //rounds scores

	public RoundData GetRoundData(int index)
	{
		if (index < rounds.Length)
			return rounds[index];
		
		return null;
	}

	public bool GetRoundWin(int roundCount)
	{
		if (roundCount < rounds.Length)
			return rounds[roundCount].isWin;

		return false;
	}

	public void SetRoundWin(int roundCount)
	{
		if (roundCount < rounds.Length)
			rounds[roundCount].isWin = true;
	}

	public void SetRoundScore(int roundCount, int score)
	{
		if (roundCount < rounds.Length)
		{
			// Adds to the round's score rather than replacing it, so two calls with 10 and 5 leave
			// 15.
			rounds[roundCount].score += score;
		}
	}

	public void SetRandomName()
	{
		string[] names = new string[]
		{
			"John",     "Michelle", "Amy",   "Kim",  "Mary",
			"David",    "Sunny",    "James", "Maria","Michael",
			"Sarah",    "Robert",   "Lily",  "William", "Jessica",
			"Paul",     "Crystal",  "Peter", "Jennifer", "George",
			"Rachel",   "Thomas",   "Lisa",  "Daniel", "Elizabeth",
			"Kevin",    "Angela",   "Richard", "Emily", "Charles",
		};

		// The int overload of Random.Range excludes its upper bound, so the index stays inside the
		// array and every name can be picked.
		playerName = names[Random.Range(0, names.Length)];
	}
}
