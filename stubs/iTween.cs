// Stand-in for the iTween plug-in's MoveTo: moves an object to a position over a time, frame by
// frame; a new MoveTo on an object replaces the one running on it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
	class Move { public GameObject target; public Vector3 from, to; public float time, elapsed; }

	static List<Move> moves = new List<Move>();

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		moves.RemoveAll(m => m.target == target);
		moves.Add(new Move { target = target, from = target.transform.position, to = position, time = time });
	}

	internal static void Advance(float dt)
	{
		foreach (Move m in moves.ToList())
		{
			m.elapsed += dt;
			if (m.target != null) m.target.transform.position = Vector3.Lerp(m.from, m.to, m.time <= 0 ? 1 : m.elapsed / m.time);
			if (m.target == null || m.elapsed >= m.time) moves.Remove(m);
		}
	}

	internal static void Clear()
	{
		moves.Clear();
	}
}
