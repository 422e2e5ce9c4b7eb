/*
 * Checks CMathLib's rotation, translation, Bézier and angle-wrapping helpers against hand-worked
 * numbers.
 */
using UnityEngine;
using Xunit;

public class CMathLibTests
{
	/// <summary>
	/// Allows 1e-4 either side so float rounding in sin, cos and the weights does not fail a check.
	/// </summary>
	static void Near(float expected, float actual) => Assert.InRange(actual, expected - 1e-4f, expected + 1e-4f);

	[Fact]
	public void RotatingAboutYTurnsInTheGroundPlaneAndWrapsTheAngle()
	{
		Vector4 v = Vector4.zero;
		// A quarter turn takes x=1, z=0 to x=0, z=-1, and y stays 5.
		CMathLib.GetRotVectorY(ref v, new Vector4(1, 5, 0, 1), Mathf.PI / 2);
		Near(0, v.x);
		Near(5, v.y);
		Near(-1, v.z);

		Vector4 wrapped = Vector4.zero;
		CMathLib.GetRotVectorY(ref wrapped, new Vector4(1, 5, 0, 1), Mathf.PI * 2.5f);
		Near(v.x, wrapped.x);
		Near(v.z, wrapped.z);
	}

	[Fact]
	public void TranslationMovesPointsButNotDirections()
	{
		Matrix4x4 m = Matrix4x4.identity;
		CMathLib.ParallelMoveMatrix(ref m, Matrix4x4.identity, new Vector4(10, 20, 30, 0));

		Vector4 p = Vector4.zero;
		CMathLib.GetMultiVectorMatrix(ref p, m, new Vector4(1, 2, 3, 1));
		Assert.Equal(new Vector4(11, 22, 33, 1), p);

		Vector4 d = Vector4.zero;
		CMathLib.GetMultiVectorMatrix(ref d, m, new Vector4(1, 2, 3, 0));
		Assert.Equal(new Vector4(1, 2, 3, 0), d);
	}

	[Fact]
	public void BezierRunsFromTheFirstToTheLastControlPoint()
	{
		var p = Matrix4x4.zero;
		// Rows 0 and 2 are the x and z of the control points (0,0), (1,3), (2,3), (3,0).
		p.SetRow(0, new Vector4(0, 1, 2, 3));
		p.SetRow(2, new Vector4(0, 3, 3, 0));
		Vector4 v = Vector4.zero;

		CMathLib.GetBezierPos2D(ref v, p, 0f);
		Near(0, v.x); Near(0, v.z);
		CMathLib.GetBezierPos2D(ref v, p, 1f);
		Near(3, v.x); Near(0, v.z);
		CMathLib.GetBezierPos2D(ref v, p, 0.5f);
		// At t=0.5 the weights are 1/8, 3/8, 3/8, 1/8, giving x=1.5 and z=2.25.
		Near(1.5f, v.x); Near(2.25f, v.z);

		CMathLib.GetBezierCurve2D(ref v, p, 0.5f);
		// The tangent at t=0.5 is (3,0), so a length of 1 means it comes back normalised.
		Near(1, CMathLib.GetVecLength(v));
	}

	[Fact]
	public void RadianCorrectBringsAnglesIntoOneTurn()
	{
		// π+0.5 wraps by one turn to -π+0.5.
		Near(-3.141592f + 0.5f, CMathLib.RadianCorrect(3.141592f + 0.5f));
		Near(3.141592f - 0.5f, CMathLib.RadianCorrect(-3.141592f - 0.5f));
		Near(1f, CMathLib.RadianCorrect(1f));
	}
}
