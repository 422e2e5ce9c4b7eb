/*
 * Exercises StaminaHolder's points and recovery clock. Consuming from full starts the clock, and
 * Add clamps to zero and the maximum and returns what it applied. Recover fails at full, and
 * Recalc credits the recovery times that have passed.
 */
using System;
using Xunit;

public class StaminaHolderTests
{
	static readonly DateTime Now = new DateTime(2026, 1, 1, 12, 0, 0);

	[Fact]
	public void ConsumingFromFullStartsTheRecoveryClockAndAddIsClamped()
	{
		var st = new StaminaHolder(15, 10);
		Assert.Equal(10, st.current);

		st.Comsume(3, Now);
		Assert.Equal(7, st.current);
		Assert.Equal(Now.AddMinutes(StaminaHolder.RECOVERMINUTE), st.nextRecoverTime);

		// not full: the clock stays
		st.Comsume(1, Now.AddMinutes(5));
		Assert.Equal(Now.AddMinutes(30), st.nextRecoverTime);

		// Six points remain, so adding -20 stops at zero and returns only the -6 actually applied.
		// Adding 50 then returns the 10 that fill up to the maximum.
		Assert.Equal(-6, st.Add(-20));
		Assert.Equal(0, st.current);
		Assert.Equal(10, st.Add(50));
		Assert.Equal(0, st.Add(1));
	}

	[Fact]
	public void RecoverFailsWhenFullAndResetsTheClockWhenItFills()
	{
		var st = new StaminaHolder(10, 10);
		Assert.False(st.Recover(1, Now));

		st.Comsume(2, Now);
		Assert.False(st.IsMax());
		Assert.True(st.Recover(5, Now.AddMinutes(10)));
		Assert.True(st.IsMax());
		Assert.Equal(Now.AddMinutes(10), st.nextRecoverTime);
	}

	[Fact]
	public void RecalcAddsOnePointPerHalfHourSinceTheRecoveryTime()
	{
		var st = new StaminaHolder(2, 10);
		st.ChangeRecoverTime(Now);

		// The recovery times at Now, +30 and +60 have all passed by +65, so three points are added
		// to 2 and the next one falls at +90.
		st.Recalc(Now.AddMinutes(65));
		Assert.Equal(5, st.current);
		Assert.Equal(Now.AddMinutes(90), st.nextRecoverTime);

		// a clock that is ahead of now changes nothing
		st.Recalc(Now.AddMinutes(80));
		Assert.Equal(5, st.current);

		st.Recalc(Now.AddHours(10));
		Assert.True(st.IsMax());
		Assert.Equal(Now.AddHours(10), st.nextRecoverTime);
	}
}
