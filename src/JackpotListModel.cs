using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The jackpots the lobby shows, per theme id; they grow a little every frame as players bet.
/// </summary>
public class JackpotListModel : Singleton<JackpotListModel>
{
	public Dictionary<int, double> jackpots = new Dictionary<int, double>();
	public float growthPerSecond = 0.0005f;

	public void Update()
	{
		foreach (int id in jackpots.Keys.ToList())
			jackpots[id] *= 1 + growthPerSecond * Time.deltaTime;
	}
}
