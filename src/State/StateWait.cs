/*
 * Counts frame time down and reports the next state, set at construction, only once the given
 * seconds have passed.
 */
using UnityEngine;

namespace State
{
	/// <summary>
	/// 指定秒数待ってから次の状態へ遷移する.
	/// </summary>
	public class StateWait<T> : State<T>
	{
		protected float restSecond;

		public StateWait(float second, State<T> next)
		{
			restSecond = second;
			setNext(next);
		}

		public override void update(T context)
		{
			restSecond -= Time.deltaTime;
		}

		public override bool hasNext()
		{
			return base.hasNext() && restSecond <= 0.0f;
		}
	}
}
