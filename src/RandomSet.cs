using System;
using System.Collections.Generic;

/// <summary>
/// A bag of int values with weights to draw from. roll draws one by weight and takes it out of the
/// bag, unless the set uses replacement or the roll asks to put it back; use takes a value out by
/// hand; reset puts back all that was taken out, and a bag drawn empty refills itself that way.
/// singleInRange draws one int between two bounds, both included; rollIndex draws an index of a
/// weights table by its weight, and othersInRange the other indexes below count in random order.
/// </summary>
public class RandomSet
{
	private static Random random = new Random();

	public bool replacement = false;

	private List<int> values = new List<int>();
	private List<int> weights = new List<int>();
	private List<bool> taken = new List<bool>();

	public static int singleInRange(int min, int max)
	{
		return random.Next(min, Math.Max(min, max) + 1);
	}

	public static int rollIndex(int[] weights)
	{
		RandomSet randomSet = new RandomSet();
		for (int i = 0; i < weights.Length; i++)
		{
			randomSet.add(i, weights[i]);
		}
		return randomSet.roll(false);
	}

	public static int[] othersInRange(int count, int picked)
	{
		RandomSet randomSet = new RandomSet();
		randomSet.addIntRange(0, count - 1);
		randomSet.use(picked);
		int[] others = new int[count - 1];
		for (int i = 0; i < others.Length; i++)
		{
			others[i] = randomSet.roll(false);
		}
		return others;
	}

	public void add(int value, int weight)
	{
		values.Add(value);
		weights.Add(weight);
		taken.Add(false);
	}

	public void addIntRange(int min, int max)
	{
		for (int i = min; i <= max; i++)
		{
			add(i, 1);
		}
	}

	public void use(int value)
	{
		for (int i = 0; i < values.Count; i++)
		{
			if (values[i] == value)
			{
				taken[i] = true;
			}
		}
	}

	public int roll(bool replace = false)
	{
		if (count() == 0)
		{
			reset();
		}
		int total = 0;
		for (int i = 0; i < values.Count; i++)
		{
			if (!taken[i])
			{
				total += weights[i];
			}
		}
		int pick = random.Next(total);
		int last = -1;
		for (int i = 0; i < values.Count; i++)
		{
			if (taken[i])
			{
				continue;
			}
			last = i;
			pick -= weights[i];
			if (pick < 0)
			{
				break;
			}
		}
		if (last < 0)
		{
			throw new InvalidOperationException("RandomSet.roll on an empty set");
		}
		if (!replace && !replacement)
		{
			taken[last] = true;
		}
		return values[last];
	}

	public void reset()
	{
		for (int i = 0; i < taken.Count; i++)
		{
			taken[i] = false;
		}
	}

	public void clear()
	{
		values.Clear();
		weights.Clear();
		taken.Clear();
	}

	public int count()
	{
		int left = 0;
		for (int i = 0; i < taken.Count; i++)
		{
			if (!taken[i])
			{
				left++;
			}
		}
		return left;
	}
}
