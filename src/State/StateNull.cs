/*
 * A state that never reports a next state, even after setNext.
 */
namespace State
{
	/// <summary>
	/// 何もせず、遷移もしない終端の状態.
	/// </summary>
	public class StateNull<T> : State<T>
	{
		public override bool hasNext()
		{
			return false;
		}
	}
}
