/*
 * Base state for StateUpdater. Subclasses override enter, update and exit, and calling setNext
 * marks the state finished; hasNext and getNext then give the transition.
 */
namespace State
{
	/// <summary>
	/// 状態. StateUpdaterがenter、update、exitの順に呼び、hasNextが真になればgetNextへ遷移する.
	/// </summary>
	public class State<T>
	{
		protected State<T> nextState;
		protected bool isSetNext;

		public virtual void enter(T context)
		{
		}

		public virtual void update(T context)
		{
		}

		public virtual void exit(T context)
		{
		}

		/// <summary>
		/// 次の状態が設定されていれば真. nullを設定した場合は状態の終了.
		/// </summary>
		public virtual bool hasNext()
		{
			return isSetNext;
		}

		public virtual State<T> getNext()
		{
			return nextState;
		}

		public void setNext(State<T> next)
		{
			nextState = next;
			isSetNext = true;
		}
	}
}
