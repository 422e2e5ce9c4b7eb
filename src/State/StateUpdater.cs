/*
 * Drives one State. Enter runs on the first update after a state becomes current, update runs on
 * every call, and exit runs before switching to getNext. A null next state stops all updating.
 */
namespace State
{
	/// <summary>
	/// 状態を更新し、遷移させる.
	/// </summary>
	public class StateUpdater<T>
	{
		protected State<T> current;
		protected bool isEntered;

		/// <summary>
		/// 最初の状態を設定する. 次のupdateでenterが呼ばれる.
		/// </summary>
		public void initialize(State<T> first)
		{
			current = first;
			isEntered = false;
		}

		/// <summary>
		/// 現在の状態を更新し、次の状態があれば遷移する. 状態がnullなら何もしない.
		/// </summary>
		public void update(T context)
		{
			if (current == null)
			{
				return;
			}
			if (!isEntered)
			{
				isEntered = true;
				current.enter(context);
			}
			current.update(context);
			if (current.hasNext())
			{
				current.exit(context);
				current = current.getNext();
				isEntered = false;
			}
		}
	}
}
