/*
 * Chance helpers and a raycast-hit merger. The boolean GetRandom overloads return false for a
 * non-positive chance; otherwise they compare one uniform roll against it. The array overload
 * picks a weighted index.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticFunction {

	public static bool GetRandom(int range, int total)
	{
		if (range <= 0)
		{
			return false;
		}
		// Integer Range excludes total, so the chance is range/total.
		return UnityEngine.Random.Range(0, total) < range;
	}

	public static bool GetRandom(int range)
	{
		if (range <= 0)
		{
			return false;
		}
		return UnityEngine.Random.Range(0, 100) < range;
	}

	public static bool GetRandom(float range, float total)
	{
		if (range <= 0.0)
		{
			return false;
		}
		return UnityEngine.Random.Range(0f, total) < range;
	}
	
	public static bool GetRandom(float range)
	{
		if (range <= 0f)
		{
			return false;
		}
		return UnityEngine.Random.Range(0f, 1f) < range;
	}

	public static int GetRandom(float[] range)
	{
		float total = 0f;
		for (int i = 0; i < range.Length; i++)
		{
			if (range[i] > 0f)
			{
				total += range[i];
			}
		}
		// Totals below 1 are raised to 1, which leaves room past the weights. With {0.2, 0.3} and
		// a roll of 0.7, the roll ends at 0.2 after both weights and the method returns 2, which
		// is range.Length.
		if (total < 1f)
		{
			total = 1f;
		}
		float roll = UnityEngine.Random.Range(0f, total);
		for (int j = 0; j < range.Length; j++)
		{
			// Negative weights are zeroed in the caller's array itself.
			range[j] = (range[j] < 0f) ? 0f : range[j];
			roll -= range[j];
			if (roll <= 0f)
			{
				return j;
			}
		}
		return range.Length;
	}

	public static List<RaycastHit> MergeRaycastHitArray(RaycastHit[] first, RaycastHit[] second)
	{
		List<RaycastHit> list = new List<RaycastHit>();
		for (int i = 0; i < first.Length; i++)
		{
			list.Add(first[i]);
		}
		for (int j = 0; j < second.Length; j++)
		{
			// Only second is filtered against the list, so duplicates within first stay.
			if (!list.Contains(second[j]))
			{
				list.Add(second[j]);
			}
		}
		return list;
	}
}
