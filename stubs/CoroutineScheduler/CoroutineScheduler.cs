// Coroutine scheduler replacement (not the original script): coroutines stepped only when the owner
// calls UpdateAllCoroutines with its own frame number and time. A coroutine takes its first step at the
// next update; yield null waits one update, a number waits that many seconds of the given time, and a
// yielded IEnumerator runs nested.
using System;
using System.Collections;
using System.Collections.Generic;

public class CoroutineNode
{
	internal readonly Stack<IEnumerator> fibers = new Stack<IEnumerator>();
	internal int waitForFrame = int.MinValue;
	internal float waitForTime = float.MinValue;
}

public class CoroutineScheduler
{
	private readonly List<CoroutineNode> coroutines = new List<CoroutineNode>();

	public CoroutineNode StartCoroutine(IEnumerator fiber)
	{
		CoroutineNode coroutine = new CoroutineNode();
		coroutine.fibers.Push(fiber);
		coroutines.Add(coroutine);
		return coroutine;
	}

	public void StopAllCoroutines()
	{
		coroutines.Clear();
	}

	public void RemoveCoroutine(CoroutineNode coroutine)
	{
		coroutines.Remove(coroutine);
	}

	public void UpdateAllCoroutines(int frame, float time)
	{
		foreach (CoroutineNode coroutine in coroutines.ToArray())
		{
			if (frame >= coroutine.waitForFrame && time >= coroutine.waitForTime)
			{
				Step(coroutine, frame, time);
			}
		}
	}

	private void Step(CoroutineNode coroutine, int frame, float time)
	{
		coroutine.waitForFrame = int.MinValue;
		coroutine.waitForTime = float.MinValue;
		while (coroutine.fibers.Count > 0)
		{
			IEnumerator fiber = coroutine.fibers.Peek();
			if (!fiber.MoveNext())
			{
				coroutine.fibers.Pop();
				continue;
			}
			IEnumerator nested = fiber.Current as IEnumerator;
			if (nested != null)
			{
				coroutine.fibers.Push(nested);
				continue;
			}
			if (fiber.Current == null)
			{
				coroutine.waitForFrame = frame + 1;
			}
			else
			{
				coroutine.waitForTime = time + Convert.ToSingle(fiber.Current);
			}
			return;
		}
		coroutines.Remove(coroutine);
	}
}
